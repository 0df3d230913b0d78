/*
 * Design-surface check box: a captionless, disabled WinForms CheckBox hosted in a draggable
 * VisibleDragObject and paired with an Objects.CheckBox model in mInnerObject. One constructor
 * creates a new model and calls UpdateInternal; the other wraps an existing model and calls
 * UpdateVisible.
 */
using System.Drawing;
using System.Windows.Forms;

using SyviTor.Forms.Designer.Objects;

namespace SyviTor.Forms.Designer.VisibleObjects
{
  internal class VisibleCheckBox : VisibleDragObject
	{
		private System.Windows.Forms.CheckBox objCheckBox;

		public VisibleCheckBox()
		{
			objCheckBox = new System.Windows.Forms.CheckBox();

			objCheckBox.Text		= "";
			objCheckBox.AutoSize	= true;
			objCheckBox.Visible		= true;
			// Disabled so clicks at design time never toggle it.
			objCheckBox.Enabled		= false;
			Controls.Add(objCheckBox);

			Objects.CheckBox obj = new Objects.CheckBox();
			obj.Size	= new Size(Width, Height);
			mInnerObject = obj;

			UpdateInternal();
		}

		public VisibleCheckBox(Objects.CheckBox obj)
		{
			objCheckBox = new System.Windows.Forms.CheckBox();

			objCheckBox.Text		= "";
			objCheckBox.AutoSize	= true;
			objCheckBox.Visible		= true;
			objCheckBox.Enabled		= false;
			Controls.Add(objCheckBox);

			mInnerObject = obj;

			UpdateVisible();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Each paint first adopts the auto-sized check box's size, then calls UpdateInternal.
			Size	= objCheckBox.Size;

			UpdateInternal();
			
			base.OnPaint(e);
		}
	} // internal class VisibleCheckBox : VisibleDragObject
}
