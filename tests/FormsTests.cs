/*
 * Tests of the forms library: a designer round trip of an XML layout, which data types each
 * bindable element accepts, rights-based hiding and position saving in frmBaseForm, and the Use
 * flag of filter conditions. The designer test reads private fields through reflection and clicks
 * by calling the protected OnClick. The frmBaseForm tests set static providers that every form
 * reads, and each test puts them back to null in finally so later tests see none.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using SyviTor.Forms.Data;
using SyviTor.Forms.Designer;
using SyviTor.Forms.Designer.Objects;
using SyviTor.Forms.Exceptions;
using Xunit;
using SCO = SyviTor.Forms.Designer.Objects;

namespace SyviTor.Tests
{
    public class FormsTests
    {
        [Fact]
        public void LayoutWithEveryKindLoadsOntoTheSurfaceAndSavesTheSame()
        {
            // One element of each kind, with distinct positions and sizes; the surface bounds are
            // later compared against exactly these rectangles.
            var layout = new SCO.Form { Size = new Size(500, 400) };
            layout.Controls.Add(new SCO.Label { Name = "lbl", Text = "Подпись", Position = new Point(10, 20), Size = new Size(60, 21) });
            layout.Controls.Add(new EditBox { Name = "edit", Position = new Point(10, 60), Size = new Size(200, 20) });
            layout.Controls.Add(new SCO.CheckBox { Name = "check", Position = new Point(10, 100), Size = new Size(15, 14) });
            layout.Controls.Add(new SelectBox { Name = "select", Position = new Point(10, 140), Size = new Size(200, 20) });
            layout.Controls.Add(new DateTimeBox { Name = "date", Position = new Point(10, 180), Size = new Size(200, 20) });
            // The first file holds the serializer's output and the second the designer's save, so
            // comparing their text checks that the designer writes back what it read.
            string first = Path.GetTempFileName(), second = Path.GetTempFileName();
            // The extra types let XmlSerializer write the derived element classes held in the
            // Controls list.
            using (var stream = File.Create(first))
                new XmlSerializer(typeof(SCO.Form), new[] { typeof(SCO.Label), typeof(EditBox), typeof(SCO.CheckBox), typeof(SelectBox), typeof(DateTimeBox) }).Serialize(stream, layout);

            var designer = new DesignerControl();
            // Reads a private instance field by name, so renaming propControl or cbxObjects in
            // DesignerControl breaks this test.
            Func<string, object> field = name => typeof(DesignerControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(designer);
            var grid = (PropertyGrid)field("propControl");
            // The click goes to the first child of the surface, which is the visible label because
            // controls keep layout order.
            designer.Load(first);
            // щелчок выбирает метку, затем файл загружается снова
            typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(((SplitContainer)designer.Controls[0]).Panel2.Controls[0].Controls[0], new object[] { EventArgs.Empty });
            // The grid must show the layout object SCO.Label, not the visible WinForms control
            // that was clicked.
            Assert.IsType<SCO.Label>(grid.SelectedObject);
            designer.Save(second);
            // Loading again while the label is selected must drop that selection, checked below.
            designer.Load(second);

            // The surface is the first control of Panel2 in the designer's split container; its
            // children are the visible counterparts of the layout elements.
            System.Windows.Forms.Control surface = ((SplitContainer)designer.Controls[0]).Panel2.Controls[0];
            Assert.Null(grid.SelectedObject);
            Assert.Equal(layout.Size, surface.Size);
            // The objects combo box must list the very same control instances as the surface, in
            // the same order.
            Assert.Equal(surface.Controls.Cast<object>(), ((ComboBox)field("cbxObjects")).Items.Cast<object>());
            Assert.Equal(new[] { "VisibleLabel", "VisibleEditBox", "VisibleCheckBox", "VisibleSelectBox", "VisibleDateTimeBox" },
                surface.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.GetType().Name));
            // Each Bounds must equal Position plus Size from the layout, e.g. the label at (10,20)
            // with size 60x21 gives Rectangle(10,20,60,21).
            Assert.Equal(layout.Controls.Select(c => new Rectangle(c.Position, c.Size)), surface.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Bounds));
            // The caption text sits on the visible label's first child, not on the label control
            // itself.
            Assert.Equal("Подпись", surface.Controls[0].Controls[0].Text);
            // Equal text means the selection click and the reload changed nothing in what is
            // saved.
            Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
            File.Delete(first);
            File.Delete(second);
        }

        [Fact]
        public void EachElementBindsOnlyCompatibleDataAndKeepsTheOldBinding()
        {
            // Types each element must accept; every other value of Data.Types must be refused.
            var accepted = new Dictionary<DataControl, Data.Types[]>
            {
                { new SCO.CheckBox(), new[] { Data.Types.Bool } },
                { new DateTimeBox(), new[] { Data.Types.DateTime } },
                { new EditBox(), new[] { Data.Types.Int, Data.Types.Double, Data.Types.String } },
                { new SelectBox(), new[] { Data.Types.Ref } },
            };
            foreach (var element in accepted)
                foreach (Data.Types type in Enum.GetValues(typeof(Data.Types)))
                {
                    var data = new Data { Name = type.ToString(), Type = type };
                    // The binding in place before this attempt (null before the first accepted
                    // type), used to check that a refusal leaves it untouched.
                    Data old = element.Key.Data;
                    if (element.Value.Contains(type))
                    {
                        // Accepted types go through the Data setter; refused ones through
                        // BindData, which must throw DataNotCompatibleException and keep the old
                        // binding.
                        element.Key.Data = data;
                        Assert.Same(data, element.Key.Data);
                    }
                    else
                    {
                        Assert.Throws<DataNotCompatibleException>(() => element.Key.BindData(data));
                        Assert.Same(old, element.Key.Data);
                    }
                }
        }

        /// <summary>
        /// Records every right asked for and grants only those whose name starts with "ok".
        /// </summary>
        class Rights : ISecurityProvider
        {
            public readonly List<string> Asked = new List<string>();
            public bool HasRight(string right)
            {
                Asked.Add(right);
                return right.StartsWith("ok");
            }
        }

        /// <summary>
        /// Keeps one rectangle for all form names: LoadPosition returns the last one saved.
        /// </summary>
        class Positions : IFormSettingsProvider
        {
            public Rectangle Saved;
            public Rectangle LoadPosition(string formName) { return Saved; }
            public void SavePosition(string formName, Rectangle bounds) { Saved = bounds; }
        }

        /// <summary>
        /// Controls tagged with right names: a denied panel holding an "ok.inside" button, a
        /// granted button inside an untagged panel, and a denied menu item with one granted and one
        /// denied sub item.
        /// </summary>
        class TestForm : frmBaseForm
        {
            public readonly Panel Denied = new Panel { Tag = "no.panel" };
            public readonly Button Granted = new Button { Tag = "ok.button" };
            public readonly ToolStripMenuItem DeniedMenu = new ToolStripMenuItem("m") { Tag = "no.menu" };
            public readonly ToolStripMenuItem GrantedSub = new ToolStripMenuItem("s") { Tag = "ok.sub" };
            public readonly ToolStripMenuItem DeniedSub = new ToolStripMenuItem("d") { Tag = "no.sub" };

            public TestForm()
            {
                // The Tag is the prefix of sub-access names, as in "Orders.Delete" below.
                Tag = "Orders";
                // Manual start position lets the form keep the location it is given instead of one
                // chosen by Windows, which the restore test depends on.
                StartPosition = FormStartPosition.Manual;
                Denied.Controls.Add(new Button { Tag = "ok.inside" });
                var plain = new Panel();
                plain.Controls.Add(Granted);
                DeniedMenu.DropDownItems.Add(GrantedSub);
                DeniedMenu.DropDownItems.Add(DeniedSub);
                var menu = new MenuStrip();
                menu.Items.Add(DeniedMenu);
                Controls.AddRange(new System.Windows.Forms.Control[] { Denied, plain, menu });
            }

            /// <summary>
            /// Exposes the protected hasSubAccess to the test.
            /// </summary>
            public bool SubAccess(string method) { return hasSubAccess(method); }
        }

        [Fact]
        public void RefusedRightsHideControlsAndMenuItems()
        {
            var rights = new Rights();
            // The provider is static and seen by every frmBaseForm, hence the reset in finally.
            frmBaseForm.SecurityProvider = rights;
            try
            {
                using (var form = new TestForm())
                {
                    // The checks below expect rights to have been applied once the form is shown.
                    form.Show();
                    Assert.False(form.Denied.Visible);
                    Assert.True(form.Granted.Visible);
                    // Menu items are checked through Available because a ToolStripItem reports
                    // Visible as false while its drop-down is not open, whatever its own setting.
                    Assert.False(form.DeniedMenu.Available);
                    Assert.True(form.GrantedSub.Available);
                    Assert.False(form.DeniedSub.Available);
                    // Nothing inside a hidden control is asked about, yet sub items of a hidden
                    // menu item are still asked and keep their own state.
                    Assert.DoesNotContain("ok.inside", rights.Asked);
                    Assert.Contains("ok.sub", rights.Asked);

                    // hasSubAccess asks for Tag plus "." plus the method name; "Orders.Delete"
                    // does not start with "ok", so it is refused.
                    Assert.False(form.SubAccess("Delete"));
                    Assert.Equal("Orders.Delete", rights.Asked.Last());
                    form.Close();
                }
            }
            finally
            {
                frmBaseForm.SecurityProvider = null;
            }
        }

        [Fact]
        public void PositionIsSavedOnClosingAndRestoredWhenOnScreen()
        {
            var positions = new Positions();
            frmBaseForm.FormSettingsProvider = positions;
            try
            {
                // The bounds are set after Show, so closing must report these moved bounds to
                // SavePosition.
                var moved = new Rectangle(40, 30, 300, 200);
                using (var form = new TestForm())
                {
                    form.Show();
                    form.Bounds = moved;
                    form.Close();
                }
                Assert.Equal(moved, positions.Saved);

                // A new form must take the saved rectangle on show.
                using (var form = new TestForm())
                {
                    form.Show();
                    Assert.Equal(moved, form.Bounds);
                    form.Close();
                }

                // A rectangle starting 10 pixels right of the virtual screen lies on no monitor,
                // so the form must not move there.
                positions.Saved = new Rectangle(SystemInformation.VirtualScreen.Right + 10, 0, 300, 200);
                using (var form = new TestForm())
                {
                    form.Show();
                    Assert.NotEqual(positions.Saved.Location, form.Location);
                    form.Close();
                }
            }
            finally
            {
                frmBaseForm.FormSettingsProvider = null;
            }
        }

        /// <summary>
        /// Empty subclass, used only to get an instance of FilterConditions.
        /// </summary>
        class Filter : FilterConditions
        {
        }

        [Fact]
        public void FilterConditionsAreInUseWhenAnyItemIs()
        {
            var filter = new Filter();
            // Use must be true exactly while at least one item has Use set; replacing an item
            // under the same key re-evaluates it.
            Assert.False(filter.Use);
            filter["name"] = new FilterItem { Use = false, Value = "x" };
            Assert.False(filter.Use);
            filter["date"] = new FilterItem { Use = true, Value = DateTime.Today };
            Assert.True(filter.Use);
            filter["date"] = new FilterItem { Use = false };
            Assert.False(filter.Use);
            // An unknown key gives null rather than an exception.
            Assert.Null(filter["missing"]);
        }
    }
}
