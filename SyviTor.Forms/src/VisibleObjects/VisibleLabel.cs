/*
 * Shows a designer label as a disabled, auto-sizing Label filling the control, kept in step with
 * an Objects.Label model in mInnerObject. UpdateVisible copies the model's Text into the Label and
 * UpdateInternal copies it back, each then calling the base class; each repaint resizes the
 * control to the Label and runs UpdateInternal.
 */
using System.Windows.Forms;
using System.Drawing;

using SyviTor.Forms.Designer.Objects;
using Label = System.Windows.Forms.Label;

namespace SyviTor.Forms.Designer.VisibleObjects
{
    /// <summary>Визуализация метки</summary>
    class VisibleLabel:VisibleDragObject
    {
        /// <summary>Визуальный образ</summary>
        private Label objLabel;
        /// <summary>Конструктор</summary>
        public VisibleLabel()
        {
            objLabel = new Label();
            objLabel.Dock = DockStyle.Fill;
            objLabel.Text = "Метка";
            objLabel.Padding = new Padding(2);
            objLabel.AutoSize = true;
            objLabel.Visible = true;
            objLabel.Enabled = false;
            Controls.Add(objLabel);
            // mInnerObject must be set before UpdateInternal, which casts it to Objects.Label and
            // writes its Text.
            mInnerObject = new Objects.Label() { Size = new Size(this.Width, this.Height) };
            UpdateInternal();
        }

        public VisibleLabel(Objects.Label obj)
        {
            objLabel = new Label();
            objLabel.Dock = DockStyle.Fill;
            objLabel.Text = "Метка";
            objLabel.Padding = new Padding(2);
            objLabel.AutoSize = true;
            objLabel.Visible = true;
            objLabel.Enabled = false;
            Controls.Add(objLabel);
            mInnerObject = obj;
            UpdateVisible();
        }
       

        protected override void OnPaint(PaintEventArgs e)
        {
            // AutoSize lets the Label grow with its text, and the control takes that size.
            Size = objLabel.Size;
            UpdateInternal();
            base.OnPaint(e);
        }
      

        public override void UpdateVisible()
        {
            SuspendLayout();
                objLabel.Text = (mInnerObject as Objects.Label).Text;
            // false resumes without forcing an immediate layout pass.
            ResumeLayout(false);
            base.UpdateVisible();

        }

        public override void UpdateInternal()
        {
            (mInnerObject as Objects.Label).Text = objLabel.Text;
            base.UpdateInternal();
        }


        

        
    }
}
