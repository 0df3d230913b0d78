/*
 * Abstract serializable base for designer model elements, holding a name, a size and a position
 * with DisplayName captions for property editors. The protected constructor leaves creation to
 * subclasses, and visible designer panels copy Size and Position to and from it.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace SyviTor.Forms.Designer.Objects
{
    /// <summary>
    /// Элемент управления
    /// </summary>
    [Serializable]
    public abstract class Control
    {
        /// <summary>
        /// Имя
        /// </summary>
        [DisplayName("Имя")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Размер
        /// </summary>
        [DisplayName("Размер")]
        public Size Size
        {
            get;
            set;
        }

        /// <summary>
        /// Положение
        /// </summary>
        [DisplayName("Положение")]
        public Point Position
        {
            get;
            set;
        }

        protected Control()
        {

        }
    }
}
