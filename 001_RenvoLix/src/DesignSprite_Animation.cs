/*
 * Parses an animated sprite's sheet layout and its named animations from a split data line. It
 * turns an animation name and a 0..1 progress into a sheet cell, and draws that cell. Each entity
 * gets a Visual_Animation through createInstance; that visual calls getCell on every draw and
 * passes the result to draw. draw picks the left or right texture and mirrors the other one when
 * the chosen one is missing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    /*
     * Format: id:Animation:spriteleft:spriteright:frames:animations
     * frames is the sheet's columns and rows; animations holds '|'-separated
     * "name;firstcell;cellcount" entries, the first of them the default.
     */
    public class DesignSprite_Animation : Design_Sprite
    {
        Vector2 frames;
        Vector2 framesize;
        String defaultanim;

        Dictionary<String, int[]> animations;

        public DesignSprite_Animation(String[] data)
            : base(data)
        {
            // X holds the columns and Y the rows; framesize below divides spritesize by this, so a
            // 256x128 size with frames 8,2 gives 32x64 cells.
            frames = Helper.parseV2(data[4]);

            animations = new Dictionary<String, int[]>();
            foreach (String animation in data[5].Split('|'))
            {
                String[] animationdata = animation.Split(';');
                // Each entry is stored as {first cell, cell count}, and a repeated animation name
                // makes Dictionary.Add throw.
                animations.Add(animationdata[0], new int[] { int.Parse(animationdata[1]), int.Parse(animationdata[2]) });
                if (animations.Count == 1)
                    defaultanim = animationdata[0];
            }

            framesize = spritesize / frames;
        }

        public override Visual createInstance(Entity entity)
        {
            return new Visual_Animation(entity.screen, entity.id, entity, this);
        }

        /// <summary>
        /// The cell of an animation at frame 0..1; an unknown animation plays the default one.
        /// </summary>
        public int getCell(String animation, float frame)
        {
            int[] cells;
            if (animation == null || !animations.TryGetValue(animation, out cells))
                cells = animations[defaultanim];
            // Clamping keeps the index in range, and Min keeps frame 1 on the last cell: with
            // cells {4, 3}, frame 0.5 gives 4 + floor(1.5) = 5, and frame 1 gives 4 + min(2, 3) =
            // 6 rather than 7.
            return cells[0] + Math.Min(cells[1] - 1, (int)Math.Floor(MathHelper.Clamp(frame, 0, 1) * cells[1]));
        }

        public void draw(SpriteBatch s, int cell, Vector2 position, Vector2 size, Vector2 origin, float rotation, float distance, Direction direction, Color color)
        {
            Texture2D sprite = direction == Direction.Left ? spriteleft : spriteright;
            SpriteEffects mirror = SpriteEffects.None;
            if (sprite == null)
            {
                sprite = direction == Direction.Left ? spriteright : spriteleft;
                mirror = SpriteEffects.FlipHorizontally;
            }

            // Cells are counted row by row, so with 8 columns cell 10 is column 2 of row 1.
            Rectangle framerect = new Rectangle((int)((cell % (int)frames.X) * framesize.X), (int)((cell / (int)frames.X) * framesize.Y), (int)framesize.X, (int)framesize.Y);
            // origin comes in as a fraction of the cell and is scaled to pixels here. size is
            // divided by framesize so that the cell is stretched to the requested on-screen size.
            s.Draw(sprite, position, framerect, color, rotation, origin * framesize, size / framesize, mirror, distance);
        }
    }
}
