/*
 * Presents an editable form on a design surface by pairing a WinForms panel with an Objects.Form
 * model held in mInnerObject. Building from an existing model creates a visible wrapper for each
 * known control type and then sizes the view from the model. Dragging a MovedVisibleObject over
 * the surface moves it live, and dropping it fixes its final position. AddControl and
 * RemoveControl change the view and the model together and then raise OnControlsChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using SyviTor.Forms.Designer.Objects;

namespace SyviTor.Forms.Designer.VisibleObjects
{
    class VisibleForm : VisibleObject
    {
        
        /// <summary>
        /// Initializes a new instance of the 
        /// <c>VisibleForm</c> class.
        /// </summary>
        public VisibleForm()
        {
            InitializeComponent();
            // The new, empty model form takes the 640 by 480 size that InitializeComponent just
            // set, so the model and the view start out equal.
            mInnerObject = new Objects.Form();
            (mInnerObject as Objects.Form).Size = new Size(this.Width, this.Height);
        }
        
        public VisibleForm(Objects.Form obj)
        {
            InitializeComponent();
            mInnerObject = obj;
            // Each model control is wrapped in its matching visible type and added as a child. A
            // control of any other type gets no visible counterpart but stays in obj.Controls.
            foreach (Objects.Control ctl in obj.Controls)
            {
                if (ctl is Objects.CheckBox)
                {
                    this.Controls.Add(new VisibleCheckBox(ctl as Objects.CheckBox));
                }
                else if (ctl is DateTimeBox)
                {
                    this.Controls.Add(new VisibleDateTimeBox(ctl as DateTimeBox));
                }
                else if (ctl is EditBox)
                {
                    this.Controls.Add(new VisibleEditBox(ctl as EditBox));
                }
                else if (ctl is Objects.Label)
                {
                    this.Controls.Add(new VisibleLabel(ctl as Objects.Label));
                }
                else if (ctl is SelectBox)
                {
                    this.Controls.Add(new VisibleSelectBox(ctl as SelectBox));
                }
            }
            // Runs after all children are added, so the view takes the model's size.
            UpdateVisible();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            AllowDrop = true;
            BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Size = new Size(640, 480);
            this.ResumeLayout(false);
            Top = 10;
            Left = 10;
        }

        #region VisibleObject Members

        public override void UpdateVisible()
        {
            base.UpdateVisible();

            this.SuspendLayout();
            
            // The model drives the view here: the panel takes its size from the form object, not
            // the reverse.
            Size = (mInnerObject as Objects.Form).Size;
            
            this.ResumeLayout(false);
            
            this.Invalidate();
        }

        #endregion

        #region Drag and Drop

        protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            if (drgevent.Data.GetDataPresent(typeof(MovedVisibleObject)))
            {
                drgevent.Effect = DragDropEffects.Move;
                MovedVisibleObject to_move = (MovedVisibleObject)drgevent.Data.GetData(typeof(MovedVisibleObject));
                // The pointer's screen position is converted to client coordinates, then the grab
                // offset Pnt is subtracted. With the pointer at client (200,150) and Pnt (20,10),
                // this gives Top 140 and Left 180.
                Point pnt = this.PointToClient(new Point(drgevent.X,drgevent.Y));
                to_move.Moved.Top = pnt.Y - to_move.Pnt.Y;
                to_move.Moved.Left = pnt.X - to_move.Pnt.X;
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent(typeof(MovedVisibleObject)))
            {
                MovedVisibleObject to_move = (MovedVisibleObject)drgevent.Data.GetData(typeof(MovedVisibleObject));
                Point pnt = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                to_move.Moved.Top = pnt.Y - to_move.Pnt.Y;
                to_move.Moved.Left = pnt.X - to_move.Pnt.X;
                // Unlike OnDragOver, the drop also calls UpdateInternal on the moved object after
                // setting its final position.
                to_move.Moved.UpdateInternal();
            }
            
            base.OnDragDrop(drgevent);
        }

        #endregion

        #region Controls

        public void AddControl(VisibleObject Control)
        {
            // The visible child and its model control are added together so the two collections
            // stay in step.
            Controls.Add(Control);
            (InnerObject as Objects.Form).Controls.Add(Control.InnerObject as Objects.Control);
            if (OnControlsChanged != null)
            {
                OnControlsChanged(this, new EventArgs());
            }
        }

        public void RemoveControl(VisibleObject Control)
        {
            // Removes the control from both the view and the model, then notifies listeners, just
            // as AddControl does.
            Controls.Remove(Control);
            (InnerObject as Objects.Form).Controls.Remove(Control.InnerObject as Objects.Control);
            if (OnControlsChanged != null)
            {
                OnControlsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised after every AddControl or RemoveControl call, with this form as the sender.
        /// </summary>
        public event EventHandler OnControlsChanged;

        #endregion
    }
}
