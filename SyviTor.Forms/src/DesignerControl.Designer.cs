namespace SyviTor.Forms.Designer
{
	partial class DesignerControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlMain = new System.Windows.Forms.SplitContainer();
			this.pnlLeft = new System.Windows.Forms.SplitContainer();
			this.tabTopToolbox = new System.Windows.Forms.TabControl();
			this.tabToolbox = new System.Windows.Forms.TabPage();
			this.toolToolbox = new System.Windows.Forms.ToolStrip();
			this.toolToolboxLabel = new System.Windows.Forms.ToolStripButton();
			this.toolToolboxEditBox = new System.Windows.Forms.ToolStripButton();
			this.toolToolboxCheckBox = new System.Windows.Forms.ToolStripButton();
			this.toolToolboxSelectBox = new System.Windows.Forms.ToolStripButton();
			this.toolToolboxDateTimeBox = new System.Windows.Forms.ToolStripButton();
			this.tabTree = new System.Windows.Forms.TabPage();
			this.tabLeftBottom = new System.Windows.Forms.TabControl();
			this.tabBindings = new System.Windows.Forms.TabPage();
			this.datBindings = new System.Windows.Forms.DataGridView();
			this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colControl = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.tabProperties = new System.Windows.Forms.TabPage();
			this.propControl = new System.Windows.Forms.PropertyGrid();
			this.cbxObjects = new System.Windows.Forms.ComboBox();
			this.mnuObject = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuObjectDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlMain.Panel1.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.pnlLeft.Panel1.SuspendLayout();
			this.pnlLeft.Panel2.SuspendLayout();
			this.pnlLeft.SuspendLayout();
			this.tabTopToolbox.SuspendLayout();
			this.tabToolbox.SuspendLayout();
			this.toolToolbox.SuspendLayout();
			this.tabTree.SuspendLayout();
			this.tabLeftBottom.SuspendLayout();
			this.tabBindings.SuspendLayout();
			this.tabProperties.SuspendLayout();
			this.mnuObject.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			// 
			// pnlMain.Panel1
			// 
			this.pnlMain.Panel1.Controls.Add(this.pnlLeft);
			this.pnlMain.Panel1MinSize = 200;
			this.pnlMain.Size = new System.Drawing.Size(640, 480);
			this.pnlMain.SplitterDistance = 200;
			this.pnlMain.TabIndex = 0;
			// 
			// pnlLeft
			// 
			this.pnlLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlLeft.Location = new System.Drawing.Point(0, 0);
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// pnlLeft.Panel1
			// 
			this.pnlLeft.Panel1.Controls.Add(this.tabTopToolbox);
			// 
			// pnlLeft.Panel2
			// 
			this.pnlLeft.Panel2.Controls.Add(this.tabLeftBottom);
			this.pnlLeft.Size = new System.Drawing.Size(200, 480);
			this.pnlLeft.SplitterDistance = 220;
			this.pnlLeft.TabIndex = 0;
			// 
			// tabTopToolbox
			// 
			this.tabTopToolbox.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabTopToolbox.Controls.Add(this.tabToolbox);
			this.tabTopToolbox.Controls.Add(this.tabTree);
			this.tabTopToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabTopToolbox.Location = new System.Drawing.Point(0, 0);
			this.tabTopToolbox.Name = "tabTopToolbox";
			this.tabTopToolbox.SelectedIndex = 0;
			this.tabTopToolbox.Size = new System.Drawing.Size(198, 218);
			this.tabTopToolbox.TabIndex = 0;
			// 
			// tabToolbox
			// 
			this.tabToolbox.Controls.Add(this.toolToolbox);
			this.tabToolbox.Location = new System.Drawing.Point(4, 25);
			this.tabToolbox.Name = "tabToolbox";
			this.tabToolbox.Padding = new System.Windows.Forms.Padding(3);
			this.tabToolbox.Size = new System.Drawing.Size(190, 189);
			this.tabToolbox.TabIndex = 0;
			this.tabToolbox.Text = "Элементы";
			this.tabToolbox.UseVisualStyleBackColor = true;
			// 
			// toolToolbox
			// 
			this.toolToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolToolbox.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolToolbox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolToolboxLabel,
			this.toolToolboxEditBox,
			this.toolToolboxCheckBox,
			this.toolToolboxSelectBox,
			this.toolToolboxDateTimeBox});
			this.toolToolbox.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolToolbox.Location = new System.Drawing.Point(3, 3);
			this.toolToolbox.Name = "toolToolbox";
			this.toolToolbox.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolToolbox.Size = new System.Drawing.Size(184, 183);
			this.toolToolbox.TabIndex = 0;
			// 
			// toolToolboxLabel
			// 
			this.toolToolboxLabel.CheckOnClick = true;
			this.toolToolboxLabel.Image = global::SyviTor.Forms.Properties.Resources.text_allcaps;
			this.toolToolboxLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolToolboxLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolToolboxLabel.Name = "toolToolboxLabel";
			this.toolToolboxLabel.Size = new System.Drawing.Size(182, 20);
			this.toolToolboxLabel.Text = "Метка";
			this.toolToolboxLabel.CheckedChanged += new System.EventHandler(this.toolToolbox_CheckedChanged);
			// 
			// toolToolboxEditBox
			// 
			this.toolToolboxEditBox.CheckOnClick = true;
			this.toolToolboxEditBox.Image = global::SyviTor.Forms.Properties.Resources.textfield;
			this.toolToolboxEditBox.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolToolboxEditBox.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolToolboxEditBox.Name = "toolToolboxEditBox";
			this.toolToolboxEditBox.Size = new System.Drawing.Size(182, 20);
			this.toolToolboxEditBox.Text = "Поле ввода";
			this.toolToolboxEditBox.CheckedChanged += new System.EventHandler(this.toolToolbox_CheckedChanged);
			// 
			// toolToolboxCheckBox
			// 
			this.toolToolboxCheckBox.CheckOnClick = true;
			this.toolToolboxCheckBox.Image = global::SyviTor.Forms.Properties.Resources.accept;
			this.toolToolboxCheckBox.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolToolboxCheckBox.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolToolboxCheckBox.Name = "toolToolboxCheckBox";
			this.toolToolboxCheckBox.Size = new System.Drawing.Size(182, 20);
			this.toolToolboxCheckBox.Text = "Флажок";
			this.toolToolboxCheckBox.CheckedChanged += new System.EventHandler(this.toolToolbox_CheckedChanged);
			// 
			// toolToolboxSelectBox
			// 
			this.toolToolboxSelectBox.CheckOnClick = true;
			this.toolToolboxSelectBox.Image = global::SyviTor.Forms.Properties.Resources.table;
			this.toolToolboxSelectBox.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolToolboxSelectBox.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolToolboxSelectBox.Name = "toolToolboxSelectBox";
			this.toolToolboxSelectBox.Size = new System.Drawing.Size(182, 20);
			this.toolToolboxSelectBox.Text = "Поле выбора";
			this.toolToolboxSelectBox.CheckedChanged += new System.EventHandler(this.toolToolbox_CheckedChanged);
			// 
			// toolToolboxDateTimeBox
			// 
			this.toolToolboxDateTimeBox.CheckOnClick = true;
			this.toolToolboxDateTimeBox.Image = global::SyviTor.Forms.Properties.Resources.date;
			this.toolToolboxDateTimeBox.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolToolboxDateTimeBox.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolToolboxDateTimeBox.Name = "toolToolboxDateTimeBox";
			this.toolToolboxDateTimeBox.Size = new System.Drawing.Size(182, 20);
			this.toolToolboxDateTimeBox.Text = "Поле даты";
			this.toolToolboxDateTimeBox.CheckedChanged += new System.EventHandler(this.toolToolbox_CheckedChanged);
			// 
			// tabTree
			// 
			this.tabTree.Controls.Add(this.cbxObjects);
			this.tabTree.Location = new System.Drawing.Point(4, 25);
			this.tabTree.Name = "tabTree";
			this.tabTree.Padding = new System.Windows.Forms.Padding(3);
			this.tabTree.Size = new System.Drawing.Size(190, 189);
			this.tabTree.TabIndex = 1;
			this.tabTree.Text = "Список";
			this.tabTree.UseVisualStyleBackColor = true;
			// 
			// tabLeftBottom
			// 
			this.tabLeftBottom.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabLeftBottom.Controls.Add(this.tabBindings);
			this.tabLeftBottom.Controls.Add(this.tabProperties);
			this.tabLeftBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabLeftBottom.Location = new System.Drawing.Point(0, 0);
			this.tabLeftBottom.Name = "tabLeftBottom";
			this.tabLeftBottom.SelectedIndex = 0;
			this.tabLeftBottom.Size = new System.Drawing.Size(198, 254);
			this.tabLeftBottom.TabIndex = 0;
			// 
			// tabBindings
			// 
			this.tabBindings.Controls.Add(this.datBindings);
			this.tabBindings.Location = new System.Drawing.Point(4, 25);
			this.tabBindings.Name = "tabBindings";
			this.tabBindings.Padding = new System.Windows.Forms.Padding(3);
			this.tabBindings.Size = new System.Drawing.Size(190, 225);
			this.tabBindings.TabIndex = 0;
			this.tabBindings.Text = "Данные";
			this.tabBindings.UseVisualStyleBackColor = true;
			// 
			// datBindings
			// 
			this.datBindings.AllowUserToAddRows = false;
			this.datBindings.AllowUserToDeleteRows = false;
			this.datBindings.AllowUserToResizeRows = false;
			this.datBindings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.datBindings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colName,
			this.colType,
			this.colControl});
			this.datBindings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.datBindings.Location = new System.Drawing.Point(3, 3);
			this.datBindings.Name = "datBindings";
			this.datBindings.ReadOnly = true;
			this.datBindings.RowHeadersVisible = false;
			this.datBindings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.datBindings.Size = new System.Drawing.Size(184, 219);
			this.datBindings.TabIndex = 0;
			// 
			// colName
			// 
			this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colName.HeaderText = "Имя";
			this.colName.Name = "colName";
			this.colName.ReadOnly = true;
			this.colName.Width = 54;
			// 
			// colType
			// 
			this.colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colType.HeaderText = "Тип";
			this.colType.Name = "colType";
			this.colType.ReadOnly = true;
			this.colType.Width = 51;
			// 
			// colControl
			// 
			this.colControl.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colControl.HeaderText = "Элемент";
			this.colControl.Name = "colControl";
			this.colControl.ReadOnly = true;
			this.colControl.Width = 57;
			// 
			// tabProperties
			// 
			this.tabProperties.Controls.Add(this.propControl);
			this.tabProperties.Location = new System.Drawing.Point(4, 25);
			this.tabProperties.Name = "tabProperties";
			this.tabProperties.Padding = new System.Windows.Forms.Padding(3);
			this.tabProperties.Size = new System.Drawing.Size(190, 225);
			this.tabProperties.TabIndex = 1;
			this.tabProperties.Text = "Свойства";
			this.tabProperties.UseVisualStyleBackColor = true;
			// 
			// propControl
			// 
			this.propControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propControl.HelpVisible = false;
			this.propControl.Location = new System.Drawing.Point(3, 3);
			this.propControl.Name = "propControl";
			this.propControl.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.propControl.Size = new System.Drawing.Size(184, 219);
			this.propControl.TabIndex = 0;
			this.propControl.ToolbarVisible = false;
			this.propControl.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propControl_PropertyValueChanged);
			// 
			// cbxObjects
			// 
			this.cbxObjects.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbxObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxObjects.FormattingEnabled = true;
			this.cbxObjects.Location = new System.Drawing.Point(3, 3);
			this.cbxObjects.Name = "cbxObjects";
			this.cbxObjects.Size = new System.Drawing.Size(184, 21);
			this.cbxObjects.TabIndex = 0;
			// 
			// mnuObject
			// 
			this.mnuObject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuObjectDelete});
			this.mnuObject.Name = "mnuObject";
			this.mnuObject.Size = new System.Drawing.Size(153, 48);
			// 
			// mnuObjectDelete
			// 
			this.mnuObjectDelete.Name = "mnuObjectDelete";
			this.mnuObjectDelete.Size = new System.Drawing.Size(152, 22);
			this.mnuObjectDelete.Text = "Удалить";
			this.mnuObjectDelete.Click += new System.EventHandler(this.mnuObjectDelete_Click);
			// 
			// DesignerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlMain);
			this.Name = "DesignerControl";
			this.Size = new System.Drawing.Size(640, 480);
			this.pnlMain.Panel1.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			this.pnlLeft.Panel1.ResumeLayout(false);
			this.pnlLeft.Panel2.ResumeLayout(false);
			this.pnlLeft.ResumeLayout(false);
			this.tabTopToolbox.ResumeLayout(false);
			this.tabToolbox.ResumeLayout(false);
			this.tabToolbox.PerformLayout();
			this.toolToolbox.ResumeLayout(false);
			this.toolToolbox.PerformLayout();
			this.tabTree.ResumeLayout(false);
			this.tabLeftBottom.ResumeLayout(false);
			this.tabBindings.ResumeLayout(false);
			this.tabProperties.ResumeLayout(false);
			this.mnuObject.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer pnlMain;
		private System.Windows.Forms.SplitContainer pnlLeft;
		private System.Windows.Forms.TabControl tabTopToolbox;
		private System.Windows.Forms.TabPage tabToolbox;
		private System.Windows.Forms.TabPage tabTree;
		private System.Windows.Forms.ToolStrip toolToolbox;
		private System.Windows.Forms.ToolStripButton toolToolboxLabel;
		private System.Windows.Forms.ToolStripButton toolToolboxEditBox;
		private System.Windows.Forms.ToolStripButton toolToolboxCheckBox;
		private System.Windows.Forms.ToolStripButton toolToolboxSelectBox;
		private System.Windows.Forms.ToolStripButton toolToolboxDateTimeBox;
		private System.Windows.Forms.DataGridView datBindings;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colType;
		private System.Windows.Forms.DataGridViewComboBoxColumn colControl;
		private System.Windows.Forms.TabControl tabLeftBottom;
		private System.Windows.Forms.TabPage tabBindings;
		private System.Windows.Forms.TabPage tabProperties;
		private System.Windows.Forms.PropertyGrid propControl;
		private System.Windows.Forms.ComboBox cbxObjects;
		private System.Windows.Forms.ContextMenuStrip mnuObject;
		private System.Windows.Forms.ToolStripMenuItem mnuObjectDelete;

	}
}
