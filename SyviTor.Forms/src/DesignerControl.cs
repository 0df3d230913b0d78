/*
 * Runs a form designer. The toolbox buttons pick a control kind, and a mouse-up on the canvas
 * creates that control at the pointer. Clicking an object loads its inner model into the property
 * grid, and grid edits are pushed back to the visible object. Three fields carry state between the
 * handlers: objForm (the canvas), refSelected (the clicked object) and newObjectSelected (set by
 * the toolbox handler, read by mouse-up). Save and Load write and read the form model as XML, and
 * Load replaces the canvas and rewires its handlers.
 */
#region Using...
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SyviTor.Forms.Designer.VisibleObjects;
using SyviTor.Forms.Designer.Objects;
using SyviTor.Forms.Properties;
#endregion

namespace SyviTor.Forms.Designer
{
	public partial class DesignerControl : UserControl
	{
		VisibleForm objForm;
		VisibleObject refSelected;
		bool newObjectSelected;
		/// <summary>
		/// Shared by Save and Load across all instances and built by whichever runs first, so both
		/// type lists must stay identical.
		/// </summary>
		static XmlSerializer s_Serializer;
		
		public DesignerControl()
		{
			InitializeComponent();
			
			objForm = new VisibleForm();
			_addForm();
		}
		
		/// <summary>
		/// Call this after every replacement of objForm: it puts the canvas in the right panel and
		/// hooks the handlers the designer depends on.
		/// </summary>
		void _addForm()
		{
			pnlMain.Panel2.Controls.Add(objForm);
			objForm.Click += new EventHandler(visibleObject_Click);
			objForm.MouseUp += new MouseEventHandler(objForm_MouseUp);
			objForm.DragDrop += new DragEventHandler(objForm_DragDrop);
			objForm.OnControlsChanged += new EventHandler(objForm_OnControlsChanged);
    	}
    	
    	/// <summary>
    	/// Rebuilds the object list from the canvas's current child controls.
    	/// </summary>
    	void objForm_OnControlsChanged(object sender, EventArgs e)
    	{
			cbxObjects.Items.Clear();
			foreach(System.Windows.Forms.Control c in objForm.Controls)
			{
				cbxObjects.Items.Add(c);
			}
		}
    	
    	void objForm_DragDrop(object sender, DragEventArgs e)
    	{
			propControl.Refresh();
		}
		
		void objForm_MouseUp(object sender, MouseEventArgs e)
		{
			VisibleObject newObject = null;
			
			// Nothing happens unless a toolbox button is checked.
			if (!newObjectSelected) return;
						
			// The first checked button in this order wins. Unchecking it re-runs
			// toolToolbox_CheckedChanged, which resets the cursor, so each click places one
			// object.
			if (toolToolboxLabel.Checked)
			{
				toolToolboxLabel.Checked = false;
				newObject = new VisibleLabel();
			}
			else if (toolToolboxEditBox.Checked)
			{
				toolToolboxEditBox.Checked = false;
				newObject = new VisibleEditBox();
			}
			else if (toolToolboxCheckBox.Checked)
			{
				toolToolboxCheckBox.Checked = false;
				newObject = new VisibleCheckBox();
			}
			else if (toolToolboxSelectBox.Checked)
			{
				toolToolboxSelectBox.Checked = false;
				newObject = new VisibleSelectBox();
			}
			else if (toolToolboxDateTimeBox.Checked)
			{
				toolToolboxDateTimeBox.Checked = false;
				newObject = new VisibleDateTimeBox();
			}
			
			if (newObject == null) return;
			
			// Coordinates are relative to the canvas: a release at (40, 15) puts the object's
			// top-left corner at Left 40, Top 15.
			newObject.Top = e.Y;
			newObject.Left = e.X;
			newObject.Click+=new EventHandler(visibleObject_Click);
			newObject.ContextMenuStrip = mnuObject;
			
			objForm.AddControl(newObject);
			newObject.UpdateInternal();
			newObjectSelected = false;
		}
		
		void visibleObject_Click(object sender, EventArgs e)
		{
			// Clears the highlight on the previous selection before switching.
			if (refSelected != null) refSelected.Selected = false;
			
			refSelected = sender as VisibleObject;
			propControl.SelectedObject = refSelected.InnerObject;
		}
		
		void propControl_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (refSelected == null) return;
			
			// The grid edits InnerObject directly, so the visible control must be redrawn from it.
			refSelected.UpdateVisible();
		}

		/// <summary>
		/// Makes the buttons act like a radio group, then derives newObjectSelected from whether
		/// any button is still checked. The unchecking loop re-enters this handler, but each pass
		/// recomputes the flag from scratch.
		/// </summary>
		void toolToolbox_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is ToolStripButton && (sender as ToolStripButton).Checked)
			{
				foreach(ToolStripItem tool in toolToolbox.Items)
				{
					if (tool is ToolStripButton && tool != sender)
					{
						(tool as ToolStripButton).Checked = false;
					}
				}
			}
			
			newObjectSelected = false;
			foreach(ToolStripItem tool in toolToolbox.Items)
			{
				if (tool is ToolStripButton && (tool as ToolStripButton).Checked)
				{
					newObjectSelected = true;
					break;
				}
			}
			
			if (newObjectSelected)
				objForm.Cursor = Cursors.Hand;
			else
				objForm.Cursor = Cursors.Default;
		}
		
		public void Save(string FileName)
		{
			Type[] collTypes = new Type[7];
			collTypes[0] = typeof(SyviTor.Forms.Designer.Objects.CheckBox);
			collTypes[1] = typeof(SyviTor.Forms.Designer.Objects.Control);
			collTypes[2] = typeof(DataControl);
			collTypes[3] = typeof(DateTimeBox);
			collTypes[4] = typeof(EditBox);
			collTypes[5] = typeof(SyviTor.Forms.Designer.Objects.Label);
			collTypes[6] = typeof(SelectBox);
			
			XmlSerializer xs = s_Serializer ?? (s_Serializer = new XmlSerializer(typeof(SyviTor.Forms.Designer.Objects.Form), collTypes));
			
			// FileMode.Create overwrites an existing file.
			using(FileStream fs = new FileStream(FileName, FileMode.Create))
			{
				xs.Serialize(fs, objForm.InnerObject);
			}
		}
		
		public void Load(string FileName)
		{
			SyviTor.Forms.Designer.Objects.Form obj = null;
			
			Type[] collTypes = new Type[7];
			collTypes[0] = typeof(SyviTor.Forms.Designer.Objects.CheckBox);
			collTypes[1] = typeof(SyviTor.Forms.Designer.Objects.Control);
			collTypes[2] = typeof(DataControl);
			collTypes[3] = typeof(DateTimeBox);
			collTypes[4] = typeof(EditBox);
			collTypes[5] = typeof(SyviTor.Forms.Designer.Objects.Label);
			collTypes[6] = typeof(SelectBox);
			
			XmlSerializer xs = s_Serializer ?? (s_Serializer = new XmlSerializer(typeof(SyviTor.Forms.Designer.Objects.Form), collTypes));
			
			using(FileStream fs = new FileStream(FileName, FileMode.Open))
			using(XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
			{
				obj = xs.Deserialize(reader) as SyviTor.Forms.Designer.Objects.Form;
			}
			
			// The old canvas is detached and disposed, and the selection and grid are cleared so
			// nothing keeps pointing at it.
			pnlMain.Panel2.Controls.Clear();
			objForm.Dispose();
			objForm = null;
			refSelected = null;
			propControl.SelectedObject = null;
			GC.Collect();
			objForm = new VisibleForm(obj);
			_addForm();
			//bind new control
			foreach(VisibleObject o in objForm.Controls)
			{
				o.Click+=new EventHandler(visibleObject_Click);
				o.ContextMenuStrip = mnuObject;
			}
			objForm_OnControlsChanged(objForm, EventArgs.Empty);
		}

		void mnuObjectDelete_Click(object sender, EventArgs e)
		{
			if (refSelected == null) return;
			
			// Deletion acts on the last clicked object.
			objForm.RemoveControl(refSelected);
			refSelected = null;			
		}
		
		
	}
}
