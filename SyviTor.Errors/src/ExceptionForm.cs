/*
 * Lays out an error window for one exception: its message in a fixed-height label, its full text
 * in a read-only scrolling box, and one Close button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyviTor.Forms
{
    /// <summary>
    /// Окно, показывающее пользователю исключение: сообщение и полные сведения о нём
    /// </summary>
    public class ExceptionForm : Form
    {
        public ExceptionForm(Exception ex)
        {
            Text = "Ошибка";
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(560, 400);

            Label lblMessage = new Label();
            lblMessage.Dock = DockStyle.Top;
            lblMessage.Height = 48;
            lblMessage.Padding = new Padding(8);
            lblMessage.Text = ex.Message;

            // Тип, стек и вложенные исключения: Exception.ToString() выводит их все
            TextBox txtDetails = new TextBox();
            txtDetails.Dock = DockStyle.Fill;
            txtDetails.Multiline = true;
            txtDetails.ReadOnly = true;
            txtDetails.ScrollBars = ScrollBars.Both;
            txtDetails.Text = ex.ToString();

            Button btnClose = new Button();
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Text = "Закрыть";
            btnClose.DialogResult = DialogResult.OK;

            // The Fill text box is added first because Windows Forms docks controls in reverse of
            // this order, so the bottom button and top label take their strips before the box
            // fills what remains.
            Controls.Add(txtDetails);
            Controls.Add(lblMessage);
            Controls.Add(btnClose);
            // Both properties point to the Close button, so Enter and Esc both close the form with
            // DialogResult OK when it is shown by ShowDialog.
            AcceptButton = btnClose;
            CancelButton = btnClose;
        }
    }
}
