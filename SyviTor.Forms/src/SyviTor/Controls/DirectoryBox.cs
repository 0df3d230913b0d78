using System.Windows.Forms;

namespace SyviTor.Controls
{
    /// <summary>
    /// Поле выбора значения из справочника: текст только для чтения и кнопка "..."
    /// </summary>
    public class DirectoryBox : UserControl
    {
        TextBox txtValue;
        Button btnSelect;

        public DirectoryBox()
        {
            txtValue = new TextBox();
            txtValue.Dock = DockStyle.Fill;
            txtValue.ReadOnly = true;

            btnSelect = new Button();
            btnSelect.Dock = DockStyle.Right;
            btnSelect.Width = 24;
            btnSelect.Text = "...";

            Controls.Add(txtValue);
            Controls.Add(btnSelect);
            // Высотой в одну строку текста
            Height = txtValue.PreferredHeight;
        }
    }
}
