/*
 * Shows a designer edit box as a disabled TextBox filling the control, paired with an EditBox
 * model in mInnerObject. A new instance creates its own EditBox sized to the control and calls
 * UpdateInternal; one built from an existing EditBox calls UpdateVisible instead.
 */
using System.Windows.Forms;
using System.Drawing;
using SyviTor.Forms.Designer.Objects;

namespace SyviTor.Forms.Designer.VisibleObjects
{
    /// <summary>Визуализация текстового поля</summary>
    class VisibleEditBox : VisibleDragObject
    {
        private TextBox objTextBox;

        public VisibleEditBox()
        {
            objTextBox = new TextBox();
            objTextBox.Dock = DockStyle.Fill;
            objTextBox.Text = "Поле ввода";
            objTextBox.Visible = true;
            objTextBox.Enabled = false;
            Controls.Add(objTextBox);
            mInnerObject = new EditBox() { Size = new Size(this.Width, this.Height) };
            UpdateInternal();
        }
        public VisibleEditBox(EditBox obj)
        {
            objTextBox = new TextBox();
            objTextBox.Dock = DockStyle.Fill;
            objTextBox.Text = "Поле ввода";
            objTextBox.Visible = true;
            objTextBox.Enabled = false;
            Controls.Add(objTextBox);
            mInnerObject = obj;
            UpdateVisible();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Height follows the TextBox while width is kept, and the model is resynced on each
            // repaint.
            Size = new Size(Width, objTextBox.Height);
            UpdateInternal();
            base.OnPaint(e);
        }
    }
}
