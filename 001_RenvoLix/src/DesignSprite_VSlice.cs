/*
 * Draws a sprite as a vertical column: a start cap, one or more stretched copies of the middle
 * texture (spriteleft or spriteright from the base design) and an end cap. The constructor loads
 * the caps from prefab fields 5 and 7 and works out a natural image size in which all three parts
 * share one width. draw stretches the caps only as far as the smaller of the two scale ratios
 * allows, and gives the middle all the height that remains.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace RenvoLix {
    class DesignSprite_VSlice : Design_Sprite {
        Texture2D start;
        Texture2D end;

        Vector2 imagesize;
        float mratio;

        public DesignSprite_VSlice(string[] data) : base(data) {
            using (System.IO.Stream stream = TitleContainer.OpenStream(SpriteManager.getSpriteDirectory() + data[5]))
                start = Texture2D.FromStream(Base.graphics.GraphicsDevice, stream);
            using (System.IO.Stream stream = TitleContainer.OpenStream(SpriteManager.getSpriteDirectory() + data[7]))
                end = Texture2D.FromStream(Base.graphics.GraphicsDevice, stream);

            float width;
            float middleheight;
            // The middle size comes from spriteleft when there is no right-facing texture.
            if (spriteright == null) {
                width = Math.Max(start.Width, spriteleft.Width);
                width = Math.Max(width, end.Width);
                // Each part keeps its aspect ratio at the shared width. For example, a width of 64
                // and a 32x16 middle give a middleheight of 32.
                middleheight = spriteleft.Height * width / spriteleft.Width;
            }
            else {
                width = Math.Max(start.Width, spriteright.Width);
                width = Math.Max(width, end.Width);
                middleheight = spriteright.Height * width / spriteright.Width;
            }

            float startheight = start.Height * width / start.Width;
            float endheight = end.Height * width / end.Width;

            // This is the height of both caps measured in middle-heights. draw uses it to move the
            // height the caps do not stretch into the middle.
            mratio = (startheight + endheight) / middleheight;

            float height = startheight + middleheight + endheight;

            imagesize = new Vector2(width, height);
        }

        /// <summary>
        /// The middle texture is picked by direction, falling back to the other side's texture
        /// flipped horizontally. The caps are drawn with the same flip.
        /// </summary>
        public override void draw(SpriteBatch s, string subimage, Vector2 position, Vector2 size, Vector2 origin, float rotation, float distance, Direction direction, Color color) {
            Texture2D sprite = null;
            SpriteEffects effects = SpriteEffects.None;
            if (direction == Direction.Left) {
                sprite = spriteleft;
                if (sprite == null) {
                    sprite = spriteright;
                    effects = SpriteEffects.FlipHorizontally;
                }
            }
            if (direction == Direction.Right) {
                sprite = spriteright;
                if (sprite == null) {
                    sprite = spriteleft;
                    effects = SpriteEffects.FlipHorizontally;
                }
            }

            // Get size reratio
            Vector2 scaleratio = size / imagesize;
            // When the vertical ratio is no larger than the horizontal one, everything scales by
            // Y. Otherwise the caps scale only by X, and their missing height is added to the
            // middle. For example, with mratio 2 and scaleratio (1,2) this gives sheight = 2 +
            // (2-1)*2 = 4.
            float sheight = scaleratio.Y + (scaleratio.Y - Math.Min(scaleratio.X, scaleratio.Y)) * mratio;
            // The middle is split into enough copies that each is stretched vertically about as
            // much as horizontally: 4/1 gives 4 slices, each at scale 1. There is always at least
            // one slice.
            int hslices = (int)Math.Max(1,Math.Ceiling(sheight / scaleratio.X));

            // Draw sprite

            position -= new Vector2(imagesize.Y * scaleratio.Y * origin.Y * (float)Math.Sin(rotation), imagesize.Y * scaleratio.Y * origin.Y * -(float)Math.Cos(rotation));

            // The position has already been moved to the bottom of the column. Each part is drawn
            // with its bottom edge there, and the position then steps up by that part's height
            // along the rotated up direction (sin r, -cos r).
            s.Draw(start, position, null, color, rotation,
                new Vector2(origin.X, 1) * new Vector2(start.Width, start.Height),
                new Vector2(scaleratio.X, Math.Min(scaleratio.X, scaleratio.Y)),
                effects, distance);

            position += new Vector2(start.Height * Math.Min(scaleratio.X, scaleratio.Y) * (float)Math.Sin(rotation), 
                start.Height * Math.Min(scaleratio.X, scaleratio.Y) * -(float)Math.Cos(rotation)); 

            for (int i = 0; i < hslices; i++) {
                s.Draw(sprite, position, null, color, rotation,
                    new Vector2(origin.X, 1) * new Vector2(sprite.Width, sprite.Height),
                    new Vector2(scaleratio.X, sheight / hslices),
                    effects, distance);

                position += new Vector2(
                    sprite.Height * (sheight / hslices) * (float)Math.Sin(rotation), 
                    sprite.Height * (sheight / hslices) * -(float)Math.Cos(rotation));
            }

            s.Draw(end, position, null, color, rotation,
                new Vector2(origin.X, 1) * new Vector2(end.Width, end.Height),
                new Vector2(scaleratio.X, Math.Min(scaleratio.X, scaleratio.Y)),
                effects, distance);
        }
    }
}
