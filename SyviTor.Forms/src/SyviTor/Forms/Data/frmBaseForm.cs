/*
 * Base window that hides controls and tool strip items the current user lacks rights for, and
 * restores and saves the window position for each form type. Both providers are static, so every
 * form in the process shares them; when either is null, its feature is skipped. On load, rights
 * are applied recursively from the form down. After that, a rectangle saved under the form's full
 * type name is applied only when the form has no MDI parent. On closing, the bounds are saved
 * under the same key.
 */
namespace SyviTor.Forms.Data
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class frmBaseForm : Form 
    {
        private static ISecurityProvider _securityProvider;

        public static ISecurityProvider SecurityProvider 
        {
            get { return _securityProvider; }
            set { _securityProvider = value; }
        }

        private static IFormSettingsProvider _formSettingsProvider;

        public static IFormSettingsProvider FormSettingsProvider
        {
            get { return _formSettingsProvider; }
            set { _formSettingsProvider = value; }
        }

        public ToolStripButton TaskBarButton { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (SecurityProvider != null)
            {
                setAccessRights(this);
            }

            if (FormSettingsProvider != null && MdiParent == null)
            {
                Rectangle settingsBounds = FormSettingsProvider.LoadPosition(this.GetType().FullName);

                if (!settingsBounds.IsEmpty)
                {
                    // A rectangle not fully inside the combined screen area, such as one from a
                    // monitor no longer attached, is ignored so the form keeps its default bounds.
                    if (SystemInformation.VirtualScreen.Contains(settingsBounds))
                    {
                        this.Bounds = settingsBounds;
                    }
                }
            }            
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (FormSettingsProvider != null)
            {
                FormSettingsProvider.SavePosition(this.GetType().FullName, this.Bounds);
            }
        }

        /// <summary>
        /// Grants access when no provider is set or Tag is not a string; otherwise checks
        /// "Tag.method", e.g. Tag "Orders" with method "Delete" checks "Orders.Delete".
        /// </summary>
        protected bool hasSubAccess(string method)
        {
            if (SecurityProvider == null)
            {
                return true;
            }        

            if (!(Tag is string))
            {
                return true;
            }

            return SecurityProvider.HasRight(string.Format("{0}.{1}", this.Tag, method));
        }

        /// <summary>
        /// Expects a non-null SecurityProvider, which OnLoad checks first. Untagged controls keep
        /// their visibility but their children are still checked; a hidden tagged control's
        /// children are not visited.
        /// </summary>
        protected virtual void setAccessRights(Control parent)
        {
            if (parent is ToolStrip)
            {
                _setAccessRights((parent as ToolStrip).Items);
                return;
            }

            foreach (Control c in parent.Controls)
            {                
                if (!(c.Tag is string))
                {
                    setAccessRights(c);
                    continue;
                }

                c.Visible = SecurityProvider.HasRight(c.Tag.ToString());
                if (c.Visible)
                {
                    setAccessRights(c);
                }
            }
        }

        /// <summary>
        /// Sub-items are handled before the item itself, so nested entries get their rights set
        /// even when the parent ends up hidden.
        /// </summary>
        private void _setAccessRights(ToolStripItemCollection items)
        {
            foreach(ToolStripItem i in items)
            {
                if (i is ToolStripDropDownButton)
                {
                    _setAccessRights((i as ToolStripDropDownButton).DropDownItems);
                }
                else if (i is ToolStripMenuItem)
                {
                    _setAccessRights((i as ToolStripMenuItem).DropDownItems);
                }                

                if (i.Tag is string)
                {
                    i.Visible = SecurityProvider.HasRight(i.Tag.ToString());
                }
            }
        }
    }
}
