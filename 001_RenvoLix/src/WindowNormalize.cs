/*
 * Converts between window pixels and a 100×100 virtual square scaled to fit and centred in the
 * window. E.g. a 1920×1080 window gives scale 10.8 and offset (420,0), so pixel (420,0) maps to
 * (0,0) and (1500,1080) maps to (100,100).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public static class WindowNormalize
    {
        public static Vector2 normalizeWindowPoint(Vector2 point)
        {
            Vector2 wsize = Base.getWindowSize();
            Vector2 square = new Vector2(100, 100);
            Vector2 offset = (wsize - (Helper.scaleToFit(square, wsize) * square)) / 2.0f;
            return (point - offset) / Helper.scaleToFit(square, wsize);
        }

        public static Vector2 unnormalizeWindowPoint(Vector2 point)
        {
            Vector2 wsize = Base.getWindowSize();
            Vector2 square = new Vector2(100, 100);
            Vector2 offset = (wsize - (Helper.scaleToFit(square, wsize) * square)) / 2.0f;
            return (point * Helper.scaleToFit(square, wsize)) + offset;
        }

        /// <summary>
        /// Sizes use only the scale, with no offset.
        /// </summary>
        public static Vector2 normalizeWindowSize(Vector2 size)
        {
            return size / Helper.scaleToFit(new Vector2(100, 100), Base.getWindowSize());
        }

        public static Vector2 unnormalizeWindowSize(Vector2 size)
        {
            return size * Helper.scaleToFit(new Vector2(100, 100), Base.getWindowSize());
        }
    }
}
