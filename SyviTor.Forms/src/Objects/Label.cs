using System;
using System.ComponentModel;

namespace SyviTor.Forms.Designer.Objects
{
    /// <summary>
    /// Метка: только текст, данных не содержит
    /// </summary>
    [Serializable]
    public class Label : Control
    {
        /// <summary>
        /// Текст
        /// </summary>
        [DisplayName("Текст")]
        public string Text
        {
            get;
            set;
        }
    }
}
