namespace SyviTor.Forms.Data
{
    using System.Drawing;

    /// <summary>
    /// Хранение положения форм; реализует вызывающее приложение
    /// </summary>
    public interface IFormSettingsProvider
    {
        Rectangle LoadPosition(string formName);

        void SavePosition(string formName, Rectangle bounds);
    }
}
