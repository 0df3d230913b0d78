/*
 * Drag payload pairing the VisibleObject being moved with the point where it was grabbed, in that
 * object's client coordinates as taken from VisibleDragObject.OnMouseMove.
 */
using System;
using System.Drawing;

namespace SyviTor.Forms.Designer.VisibleObjects
{
    /// <summary>
    /// Объект для перемещения
    /// </summary>
    [Serializable]
    internal class MovedVisibleObject
    {
        public Point Pnt
        {
            get;
            set;
        }

        public VisibleObject Moved
        {
            get;
            set;
        }

        public MovedVisibleObject(Point pnt, VisibleObject obj)
        {
            Pnt = pnt;
            Moved = obj;
        }
    }
}
