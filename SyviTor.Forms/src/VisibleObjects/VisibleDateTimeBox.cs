/*
 * Designer panel for a DateTimeBox model, previewed by a disabled, top-docked DateTimePicker.
 * Built empty, it creates a model and copies panel geometry into it; built from a model, it
 * applies that model's geometry.
 */
using SCO = SyviTor.Forms.Designer.Objects;
using System.Windows.Forms;

namespace SyviTor.Forms.Designer.VisibleObjects
{
    class VisibleDateTimeBox : VisibleDragObject
    {
        DateTimePicker objPicker;

        public VisibleDateTimeBox()
        {
            objPicker = new DateTimePicker();
            objPicker.Dock = DockStyle.Top;
            objPicker.Visible = true;
            objPicker.Enabled = false;
            this.Controls.Add(objPicker);
            SCO.DateTimeBox obj = new SCO.DateTimeBox();
            obj.Size = new System.Drawing.Size(this.Width, this.Height);
            mInnerObject = obj;
            UpdateInternal();
        }

        public VisibleDateTimeBox(SCO.DateTimeBox obj)
        {
            objPicker = new DateTimePicker();
            objPicker.Dock = DockStyle.Top;
            objPicker.Visible = true;
            objPicker.Enabled = false;
            this.Controls.Add(objPicker);
            mInnerObject = obj;
            // UpdateVisible runs after mInnerObject is set, because it casts the model to read
            // Size and Position.
            UpdateVisible();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Height is pinned to the picker while width stays as set; UpdateInternal then stores
            // the result in the model.
            this.Size = new System.Drawing.Size(this.Width, objPicker.Height);
            UpdateInternal();
            base.OnPaint(e);
        }
    }
}
