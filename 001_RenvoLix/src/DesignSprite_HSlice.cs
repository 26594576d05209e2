/*
 * Draws a horizontally stretchable sprite by splitting the texture into three equal-width thirds.
 * The outer thirds are drawn once as caps and the middle third is repeated to fill the requested
 * width. Start and end trim the caps as fractions of the texture width. Draw lays the pieces end
 * to end along the rotated x axis, moving the position after each one.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    class DesignSprite_HSlice:Design_Sprite
    {
        private float start;
        private float end;
        private float mratio;

        Vector2 cutspritesize;

        /// <summary>
        /// data[4] and data[5] are the start and end fractions; cutspritesize is the texture width
        /// minus those trims, e.g. start 0.1 and end 0.9 on a 300-wide texture give 240.
        /// </summary>
        public DesignSprite_HSlice(string[] data):base(data)
        {
            start=float.Parse(data[4], CultureInfo.InvariantCulture);
            end = float.Parse(data[5], CultureInfo.InvariantCulture);

            // Blend factor used in draw between the width ratio and the cap ratio; e.g. start 0.1
            // and end 0.9 give (0.1+0.1)*3-2 = -1.4.
            mratio = (start + (1 - end)) * 3 - 2;

            cutspritesize = new Vector2((end - start) * spritesize.X, spritesize.Y);
        }

        public override void draw(SpriteBatch s, string subimage, Vector2 position, Vector2 size, Vector2 origin, float rotation, float distance, Direction direction, Color color)
        {
            Texture2D texture = null;
            SpriteEffects effect = SpriteEffects.None;
            if (direction == Direction.Left)
            {
                texture = spriteleft;
                if (texture == null)
                {
                    texture = spriteright;
                    effect = SpriteEffects.FlipHorizontally;
                }
            }

            if (direction == Direction.Right)
            {
                texture = spriteright;
                if (texture == null)
                {
                    texture = spriteleft;
                    effect = SpriteEffects.FlipHorizontally;
                }
            }

            Vector2 scaleratio = size / cutspritesize;
            float heightscaleratio = Math.Min(scaleratio.X, scaleratio.Y);
            float mscale = MathHelper.Lerp(scaleratio.X, heightscaleratio, mratio);
            // The middle third's total scale mscale is split into num equal tiles, each no larger
            // in scale than scaleratio.Y; e.g. mscale 5 and scaleratio.Y 2 give num 3 and
            // partscale about 1.67.
            int num =Convert.ToInt32( Math.Max(1,Math.Ceiling(mscale / scaleratio.Y)));

            float partscale = mscale / num;

            // Applies the horizontal origin by hand, stepping back size.X*origin.X along the
            // rotated x axis, because every Draw below uses an x origin of 0.
            position -= new Vector2(size.X*origin.X*Convert.ToSingle(Math.Cos(rotation)), size.X * origin.X * Convert.ToSingle(Math.Sin(rotation)));

            s.Draw(texture, position, new Rectangle((int)(start * spritesize.X), 0, (int)(spritesize.X / 3 - start * spritesize.X), (int)spritesize.Y), color, rotation, new Vector2(0, origin.Y) * spritesize, new Vector2(heightscaleratio, scaleratio.Y), effect, distance);
            // Advances by the left cap's drawn width, its trimmed source width times
            // heightscaleratio, so the first tile starts where the cap ends.
            position += new Vector2((spritesize.X / 3 - start * spritesize.X)*heightscaleratio * Convert.ToSingle(Math.Cos(rotation)), (spritesize.X / 3 - start * spritesize.X) * heightscaleratio * Convert.ToSingle(Math.Sin(rotation)));

            for (int i = 0; i < num; i++)
            {
                s.Draw(texture, position, new Rectangle((int)(spritesize.X / 3), 0, (int)(spritesize.X / 3), (int)spritesize.Y), color, rotation, new Vector2(0, origin.Y) * spritesize, new Vector2(partscale,scaleratio.Y), effect, distance);                
                position += new Vector2(spritesize.X / 3 * partscale * Convert.ToSingle(Math.Cos(rotation)), spritesize.X / 3 * partscale * Convert.ToSingle(Math.Sin(rotation)));
            }

            // Right cap: the last third minus the trimmed (1-end) part, scaled like the left cap.
            s.Draw(texture, position, new Rectangle((int)(spritesize.X * 2/3), 0, (int)(spritesize.X / 3 - ((1-end)*spritesize.X)), (int)spritesize.Y), color, rotation, new Vector2(0, origin.Y) * spritesize, new Vector2(heightscaleratio, scaleratio.Y), effect, distance);
        }
    }
}
