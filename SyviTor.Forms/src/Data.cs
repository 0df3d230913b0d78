using System;

namespace SyviTor.Forms.Designer
{
    /// <summary>
    /// Serializable so the extra parameters can be saved along with their element.
    /// </summary>
    [Serializable]
    /// <summary>Класс для информации дополнительных данных объекта</summary>
    public class Data
    {
        public enum Types
        {
            /// <summary>Целочисленный</summary>
            Int,
            /// <summary>Вещественный</summary>
            Double,
            /// <summary>Строковый</summary>
            String,
            /// <summary>Булевский</summary>
            Bool,
            /// <summary>
            /// Ссылка на другой объект. Тип считывается из имени объекта ссылки
            /// </summary>
            Ref,
            /// <summary>Даты-времени</summary>
            DateTime
        }
        /// <summary>Имя параметра</summary>
        public string Name { get; set; }
        /// <summary>Тип параметра</summary>
        public Types Type { get; set; }
        /// <summary>
        /// Значение параметра
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// Only a settable property here; the Ref member of Types reads its type from the
        /// referenced object's name.
        /// </summary>
        public Type RealType { get; set; }
        public Data() { }
    }
}
