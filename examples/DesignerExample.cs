using System.IO;
using System.Windows.Forms;
using SyviTor.Forms.Designer;

namespace SyviTor.Examples
{
    /// <summary>
    /// designer &lt;layout.xml&gt;: окно с DesignerControl; файл загружается, если есть, и сохраняется при закрытии
    /// </summary>
    static class DesignerExample
    {
        public static void Run(string[] args)
        {
            string file = Path.GetFullPath(args[1]);
            var designer = new DesignerControl { Dock = DockStyle.Fill };
            if (File.Exists(file))
                designer.Load(file);

            var window = new Form { Text = "Конструктор форм: " + file, Width = 900, Height = 600 };
            window.Controls.Add(designer);
            window.FormClosing += delegate { designer.Save(file); };
            Application.Run(window);
        }
    }
}
