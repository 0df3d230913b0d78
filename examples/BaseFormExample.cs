/*
 * Runs an frmBaseForm subclass after assigning both static providers, with Run always setting them
 * before OrdersForm is constructed. The form's menu items and controls carry right names in Tag.
 * ExampleSecurity prints every right it is asked about, so the console shows which Tags were
 * checked. FilePositions keeps a form's bounds as one line in a text file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SyviTor.Forms.Data;

namespace SyviTor.Examples
{
    /// <summary>
    /// baseform [position file]: форма на frmBaseForm с правами по Tag и положением, сохраняемым в файле
    /// </summary>
    static class BaseFormExample
    {
        /// <summary>Права примера: разрешено всё, кроме Tag, оканчивающихся на ".Admin"</summary>
        class ExampleSecurity : ISecurityProvider
        {
            public bool HasRight(string right)
            {
                // For example, "Orders.Admin" and "Settings.Admin" are refused, and "Orders.Open"
                // and "Settings.Inner" are granted. EndsWith here is case-sensitive and uses the
                // current culture.
                bool granted = !right.EndsWith(".Admin");
                Console.WriteLine("HasRight({0}) = {1}", right, granted);
                return granted;
            }
        }

        /// <summary>Положение форм в файле: строка "имя=x,y,ширина,высота"</summary>
        class FilePositions : IFormSettingsProvider
        {
            readonly string m_File;

            public FilePositions(string file)
            {
                m_File = file;
            }

            public Rectangle LoadPosition(string formName)
            {
                // With no file yet, the result is Rectangle.Empty, the same answer given when the
                // stored entry belongs to another form.
                if (!File.Exists(m_File))
                    return Rectangle.Empty;
                string[] line = File.ReadAllText(m_File).Trim().Split('=');
                if (line[0] != formName)
                    return Rectangle.Empty;
                // For example, "Orders=50,50,420,260" gives Rectangle(50, 50, 420, 260); int.Parse
                // throws on a part that is not an integer.
                int[] v = Array.ConvertAll(line[1].Split(','), int.Parse);
                return new Rectangle(v[0], v[1], v[2], v[3]);
            }

            public void SavePosition(string formName, Rectangle bounds)
            {
                // This overwrites the whole file, so saving one form replaces any entry another
                // form left; the layout matches what LoadPosition splits.
                File.WriteAllText(m_File, string.Format("{0}={1},{2},{3},{4}", formName, bounds.X, bounds.Y, bounds.Width, bounds.Height));
                Console.WriteLine("SavePosition({0}) = {1}", formName, bounds);
            }
        }

        class OrdersForm : frmBaseForm
        {
            public OrdersForm()
            {
                Text = "Заказы";
                Tag = "Orders";
                // Manual start position makes Windows Forms use the Bounds set on the next line
                // instead of choosing its own location.
                StartPosition = FormStartPosition.Manual;
                Bounds = new Rectangle(50, 50, 420, 260);

                var menu = new MenuStrip();
                var file = new ToolStripMenuItem("Файл");
                file.DropDownItems.Add(new ToolStripMenuItem("Открыть") { Tag = "Orders.Open" });
                file.DropDownItems.Add(new ToolStripMenuItem("Очистить базу") { Tag = "Orders.Admin" });
                menu.Items.Add(file);
                menu.Items.Add(new ToolStripMenuItem("Администрирование") { Tag = "Service.Admin" });

                // Each ".Admin" tag is refused by ExampleSecurity, and the button tagged
                // Settings.Inner sits inside the group box tagged Settings.Admin, so one granted
                // control has a refused parent.
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
                buttons.Controls.Add(new Button { Text = "Новый заказ", Tag = "Orders.New", AutoSize = true });
                buttons.Controls.Add(new Button { Text = "Удалить всё", Tag = "Orders.Admin", AutoSize = true });
                var admin = new GroupBox { Text = "Настройки", Tag = "Settings.Admin" };
                admin.Controls.Add(new Button { Text = "Внутри скрытой", Tag = "Settings.Inner", Top = 20 });
                buttons.Controls.Add(admin);

                // The fill panel is added before the menu, so the menu docks at the top first and
                // the panel takes the space below it.
                Controls.Add(buttons);
                Controls.Add(menu);
                MainMenuStrip = menu;
            }

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                // This runs after base.OnLoad, so both values are read once the base class has
                // finished its own load handling.
                Console.WriteLine("hasSubAccess(Delete) = {0}, hasSubAccess(Admin) = {1}", hasSubAccess("Delete"), hasSubAccess("Admin"));
            }
        }

        public static void Run(string[] args)
        {
            frmBaseForm.SecurityProvider = new ExampleSecurity();
            // Without a second argument the file is baseform-position.txt, resolved against the
            // current directory once at startup.
            frmBaseForm.FormSettingsProvider = new FilePositions(Path.GetFullPath(args.Length > 1 ? args[1] : "baseform-position.txt"));
            Application.Run(new OrdersForm());
        }
    }
}
