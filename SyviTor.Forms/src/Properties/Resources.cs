/*
 * Every property builds a new blank 16x16 Bitmap on each get, so two reads never share an instance
 * and each caller holds its own disposable image.
 */
using System.Drawing;

namespace SyviTor.Forms.Properties
{
    /// <summary>
    /// Изображения панели элементов. Рисунков нет: пустые заглушки 16x16
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap text_allcaps { get { return new Bitmap(16, 16); } }

        internal static Bitmap textfield { get { return new Bitmap(16, 16); } }

        internal static Bitmap accept { get { return new Bitmap(16, 16); } }

        internal static Bitmap table { get { return new Bitmap(16, 16); } }

        internal static Bitmap date { get { return new Bitmap(16, 16); } }
    }
}
