/*
 * Base panel for designer elements that sync geometry with an SCO.Control model, start a move drag
 * while the left button is held, and show a single-line border while selected.
 */
using System.Windows.Forms;
using System.Drawing;
using SCO = SyviTor.Forms.Designer.Objects;

namespace SyviTor.Forms.Designer.VisibleObjects
{
    /// <summary>
    /// Перетаскиваемый объект
    /// </summary>
    internal class VisibleDragObject : VisibleObject
    {
        public VisibleDragObject()
            : base()
        {
        }

        public override void UpdateInternal()
        {
            // mInnerObject must be an SCO.Control here; Position takes Left and Top in the
            // parent's coordinates.
            base.UpdateInternal();
            (mInnerObject as SCO.Control).Position = new Point(Left, Top);
            (mInnerObject as SCO.Control).Size = this.Size;
        }

        public override void UpdateVisible()
        {
            // Size and location change inside one suspended layout, resumed without a forced pass;
            // base.UpdateVisible then invalidates.
            this.SuspendLayout();
            this.Size = (mInnerObject as SCO.Control).Size;
            Left = (mInnerObject as SCO.Control).Position.X;
            Top = (mInnerObject as SCO.Control).Position.Y;
            this.ResumeLayout(false);
            base.UpdateVisible();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                // DoDragDrop returns only when the drag ends, and the payload carries the grab
                // point and this panel.
                DoDragDrop(new MovedVisibleObject(new Point(e.X, e.Y), this), DragDropEffects.Move);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Selected invalidates on change, so this border update runs again.
            if (Selected)
                this.BorderStyle = BorderStyle.FixedSingle;
            else
                this.BorderStyle = BorderStyle.None;
            base.OnPaint(e);
        }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
