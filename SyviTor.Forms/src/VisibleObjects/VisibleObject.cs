/*
 * Panel base for designer elements that holds the model object it stands for and a selection flag.
 * Subclasses override UpdateVisible to pull state from the model and UpdateInternal to push panel
 * state into it; here the first only invalidates and the second does nothing. Clicking selects the
 * element, and changing Selected repaints it.
 */
using System;
using System.Windows.Forms;
using SCO = SyviTor.Forms.Designer.Objects;


namespace SyviTor.Forms.Designer.VisibleObjects
{
    /// <summary>
    /// Внутрений объект
    /// </summary>
    internal class VisibleObject : Panel
    {
        private bool mSelected = false;

        /// <summary>
        /// Set by constructors; InnerObject exposes it read-only.
        /// </summary>
        protected object mInnerObject = null;

        /// <summary>
        /// Внутренний объект
        /// </summary>
        public object InnerObject
        {
            get
            {
                return mInnerObject;
            }
        }

        /// <summary>
        /// Был ли объект выбран
        /// </summary>
        public bool Selected
        {
            get
            {
                return mSelected;
            }
            set
            {
                mSelected = value;
                // Invalidate makes OnPaint run again, so subclasses redraw their selection border.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public VisibleObject()
        {
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj"></param>
        public VisibleObject(Designer.Objects.Control obj)
        {
            // This constructor skips the zero margin and padding set by the parameterless one.
            mInnerObject = obj;
        }

        /// <summary>
        /// Воспроизводится из внутренних данных
        /// </summary>
        public virtual void UpdateVisible()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Воспроизводится в внутренние данные
        /// </summary>
        public virtual void UpdateInternal()
        {

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Selected = true;
            this.Invalidate();
        }
    }
}
