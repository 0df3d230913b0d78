/*
 * Designer panel for a SelectBox model, previewed by a disabled, top-docked SCC.DirectoryBox.
 * Built empty, it creates a new SelectBox and copies panel geometry into it; built from a model,
 * it applies that model's geometry. Each paint keeps the panel as tall as the DirectoryBox and
 * writes the size back.
 */
using System.Windows.Forms;
using SyviTor.Forms.Designer.Objects;
using SCC = SyviTor.Controls;
using SCO = SyviTor.Forms.Designer.Objects;

namespace SyviTor.Forms.Designer.VisibleObjects
{
    internal class VisibleSelectBox : VisibleDragObject
    {
        SCC.DirectoryBox objDirectoryBox;

        public VisibleSelectBox()
        {
            objDirectoryBox = new SCC.DirectoryBox();
            objDirectoryBox.Dock = DockStyle.Top;
            objDirectoryBox.Visible = true;
            objDirectoryBox.Enabled = false;
            this.Controls.Add(objDirectoryBox);
            SelectBox obj = new SelectBox();
            obj.Size = new System.Drawing.Size(this.Width, this.Height);
            mInnerObject = obj;
            UpdateInternal();
        }

        public VisibleSelectBox(SCO.SelectBox obj)
        {
            objDirectoryBox = new SCC.DirectoryBox();
            objDirectoryBox.Dock = DockStyle.Top;
            objDirectoryBox.Visible = true;
            objDirectoryBox.Enabled = false;
            this.Controls.Add(objDirectoryBox);
            mInnerObject = obj;
            UpdateVisible();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Height follows the DirectoryBox and width stays as set; UpdateInternal then stores
            // the result in the model.
            this.Size = new System.Drawing.Size(this.Width, objDirectoryBox.Height);
            UpdateInternal();
            base.OnPaint(e);
        }
    }
}
