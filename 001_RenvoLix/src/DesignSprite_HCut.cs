/*
 * Draws a sprite at a target size by tiling rather than stretching it. Every piece is scaled
 * uniformly by the vertical scale, and copies are laid end to end along the rotation direction
 * until the horizontal length is covered. A partial slice from the sprite's right edge comes
 * first, then whole copies, then a partial slice from its left edge. The leftover width is split
 * between the two slices by origin.X. When only one facing exists, it is mirrored and the row is
 * laid out backwards.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    class DesignSprite_HCut : Design_Sprite
    {
        public DesignSprite_HCut(string[] data) : base(data)
        {
        }

        public override void draw(SpriteBatch s, string subimage, Vector2 position, Vector2 size, Vector2 origin, float rotation, float distance, Direction direction, Color color)
        {
            //Set some variables for our direction
            Texture2D sprite = null;
            // Used when the requested facing has no sprite: the other facing is mirrored, and a
            // pos_complement of -1 makes every step along the row go backwards.
            SpriteEffects dir_complement = SpriteEffects.None;
            int pos_complement = 1;
            if (direction == Direction.Left)
            {
                sprite = this.spriteleft;
                if (sprite == null)
                {
                    sprite = this.spriteright;
                    dir_complement = SpriteEffects.FlipHorizontally;
                    pos_complement = -1;
                }
            }
            if (direction == Direction.Right)
            {
                sprite = this.spriteright;
                if (sprite == null)
                {
                    sprite = this.spriteleft;
                    dir_complement = SpriteEffects.FlipHorizontally;
                    pos_complement = -1;
                }
            }

            //Determine scale modifier for vertical slice
            Vector2 scaling = size / this.spritesize;
            
            //Determine direction in 2d space
            Vector2 direction2d = new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation));

            //Determine number of additional pieces before cut-down
            int fullpieces = (int)Math.Floor(scaling.X / scaling.Y);
            //Determine cut-down amount
            float cutdown = scaling.X % scaling.Y;

            //Determine cut-down ratio applied to origin
            float cutratio_origin = cutdown * origin.X;
            // cutdown is the horizontal scale left after the whole copies: scaling (3.5, 1) gives
            // 3 full pieces and a cutdown of 0.5, and origin.X 0.5 gives each end slice 0.25, so
            // the row spans 0.25 + 3 + 0.25 = 3.5 sprite widths.
            float cutratio_opposite = cutdown * (1f - origin.X);

            // Moves to the row's starting end. (1 - pos_complement)/2 is integer division, giving
            // 0 normally and 1 when mirrored, so the start lies origin.X of the full length behind
            // the origin, or (1 - origin.X) of it ahead when mirrored.
            position -= direction2d * sprite.Width * scaling.X * (origin.X - (1 - pos_complement) / 2);

            // The first slice takes the rightmost sprite.Width*cutratio_origin/scaling.Y texture
            // pixels, rounded up; drawn at scaling.Y, it spans sprite.Width*cutratio_origin on
            // screen. When mirrored, its origin sits at the slice's right edge.
            s.Draw(sprite,
                position,
                new Rectangle(sprite.Width - (int)Math.Ceiling(sprite.Width * cutratio_origin / scaling.Y), //Source: Sub-image start & width
                              0,                              //           |
                              (int)Math.Ceiling(sprite.Width * cutratio_origin / scaling.Y), //           |
                              sprite.Height),                 //Source: Height
                              color,                          //Color
                              rotation,                       //Rotation
                              new Vector2((1 - pos_complement) / 2, origin.Y) * new Vector2(sprite.Width * cutratio_origin / scaling.Y, sprite.Height),   //Offset
                              scaling.Y,                      //Scale
                              dir_complement,                 //Direction
                              distance);

            // Advances past the first slice by its on-screen width.
            position += direction2d * sprite.Width * cutratio_origin * pos_complement;

            for (int i = 0; i < fullpieces; i++)
            {
                // Draws the whole copies, each followed by a step of one full scaled width.
                s.Draw(sprite,
                    position,
                    null,
                    color,
                    rotation,
                    new Vector2((1 - pos_complement) / 2, origin.Y) * new Vector2(sprite.Width, sprite.Height),
                    scaling.Y,
                    dir_complement,
                    distance);

                position += direction2d * sprite.Width * scaling.Y * pos_complement;
            }

            // The last slice takes the leftmost texture columns for the rest of the width, with
            // its origin at the slice's left edge in both facings.
            s.Draw(sprite,
                position,
                new Rectangle(0, 0, (int)Math.Ceiling(sprite.Width * cutratio_opposite / scaling.Y), sprite.Height),
                color,
                rotation,
                new Vector2(0, origin.Y) * new Vector2(sprite.Width * cutratio_opposite / scaling.Y, sprite.Height),
                scaling.Y,
                dir_complement,
                distance);
        }
    }
}
