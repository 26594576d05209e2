using System;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /// <summary>
    /// Float rectangle placed by its centre.
    /// </summary>
    public struct RectangleF
    {
        public Vector2 center;
        public Vector2 size;

        public RectangleF(Vector2 center, Vector2 size)
        {
            this.center = center;
            this.size = size;
        }

        public RectangleF(float cx, float cy, float width, float height)
            : this(new Vector2(cx, cy), new Vector2(width, height))
        {
        }

        /// <summary>
        /// True when the two rectangles overlap; touching edges count.
        /// </summary>
        public bool intersects(RectangleF other)
        {
            Vector2 gap = other.center - center;
            Vector2 reach = (size + other.size) / 2;
            return Math.Abs(gap.X) <= reach.X && Math.Abs(gap.Y) <= reach.Y;
        }
    }
}
