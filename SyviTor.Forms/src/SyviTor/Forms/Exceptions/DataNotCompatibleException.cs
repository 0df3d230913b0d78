using System;

namespace SyviTor.Forms.Exceptions
{
    /// <summary>
    /// Данные несовместимы с элементом управления
    /// </summary>
    public class DataNotCompatibleException : ApplicationException
    {
        public DataNotCompatibleException(string message)
            : base(message)
        {
        }
    }
}
