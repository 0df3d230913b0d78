namespace SyviTor.Forms.Data
{
    /// <summary>
    /// Проверка прав пользователя; реализует вызывающее приложение
    /// </summary>
    public interface ISecurityProvider
    {
        bool HasRight(string right);
    }
}
