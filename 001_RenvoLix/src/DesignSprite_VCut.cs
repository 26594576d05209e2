/*
 * Draws a sprite tiled vertically to fill the requested height, scaling every piece uniformly by
 * the width ratio. The height that whole tiles can't fill is split by origin.Y into a partial
 * piece above them and one below. Pieces are laid out along unitdir, the rotated downward axis.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    class DesignSprite_VCut:Design_Sprite
    {
        public DesignSprite_VCut(string[] data):base(data)
        {
        }

        public override void draw(SpriteBatch s, string subimage, Vector2 position, Vector2 size, Vector2 origin, float rotation, float distance, Direction direction, Color color)
        {
            Texture2D texture = null;
            SpriteEffects effect = SpriteEffects.None;

            int flip = 1;
            if (direction == Direction.Left)
            {
                texture = spriteleft;
                if (texture == null)
                {
                    texture = spriteright;
                    effect = SpriteEffects.FlipHorizontally;
                    flip= -1;
                }
            }

            if (direction == Direction.Right)
            {
                texture = spriteright;
                if (texture == null)
                {
                    texture = spriteleft;
                    effect = SpriteEffects.FlipHorizontally;
                    flip = -1;
                }
            }

            Vector2 scale = size / spritesize;
            Vector2 unitdir = new Vector2(-Convert.ToSingle(Math.Sin(rotation)), Convert.ToSingle(Math.Cos(rotation)));

            // Example: spritesize (50,100) and size (50,250) give scale (1,2.5), num 2 and left
            // 0.5; with origin.Y 0.5, each end piece covers 0.25 of a scaled tile, which is 25
            // source rows.
            int num = Convert.ToInt32(Math.Floor(scale.Y / scale.X));
            float left = scale.Y % scale.X;
            float leftside = left * origin.Y;
            float rightside = left * (1 - origin.Y);

            // Moves to the top edge of the column; flip reverses the stepping direction when the
            // mirrored texture is used.
            position -= unitdir * texture.Height * scale.Y * origin.Y * flip;
            
            // The top piece takes the bottom rows of the texture; with flip -1, (1-flip)/2 is 1,
            // so its origin moves to the piece's bottom edge.
            s.Draw(texture, position, new Rectangle(0, texture.Height - Convert.ToInt32(Math.Ceiling(texture.Height * leftside / scale.X)), texture.Width, Convert.ToInt32(Math.Ceiling(texture.Height * leftside / scale.X))), color, rotation, new Vector2(origin.X, (1 - flip) / 2) * new Vector2(texture.Width, texture.Height), scale.X, effect, distance);
            position += unitdir * texture.Height * leftside * flip;

            for (int i = 0; i < num; i++)
            {
                s.Draw(texture, position, null, color, rotation, new Vector2(origin.X, 0) * new Vector2(texture.Width, texture.Height), scale.X, effect, distance);
                position += unitdir * texture.Height * scale.X * flip;
            }

            // The bottom piece takes the top rows, covering the rightside share.
            s.Draw(texture, position, new Rectangle(0, 0, texture.Width, Convert.ToInt32(Math.Ceiling(texture.Height * rightside / scale.X))), color, rotation, new Vector2(origin.X, 0.0f) * new Vector2(texture.Width, texture.Height), scale.X, effect, distance);
        }
    }
}
