using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace SyviTor.Forms.Designer.Objects
{
    /// <summary>
    /// Класс Форма
    /// </summary>
    [Serializable]
    public class Form
    {
        /// <summary>
        /// Размер
        /// </summary>
        [DisplayName("Размер")]
        public Size Size
        {
            // The form's size, shown in the property grid as "Размер".
            get;
            set;
        }

        /// <summary>
        /// Размещенные на форме элементы
        /// </summary>
        [Browsable(false)]
        public List<Control> Controls
        {
            // Hidden from the property grid. The setter allows null, which the constructor avoids
            // by starting with an empty list.
            get;
            set;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public Form()
        {
            this.Controls = new List<Control>();
        }
    }
}
