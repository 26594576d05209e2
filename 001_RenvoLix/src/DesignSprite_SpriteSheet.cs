/*
 * Describes a sprite cut from a grid of equal frames. The constructor reads the grid size and a
 * name-to-cell table, and derives one frame's pixel size from the textures. draw picks a texture
 * by facing, turns the requested name into a cell and then a source rectangle, and draws it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    /*
     * Format: 4:scale:spriteleft:spriteright:frames:sprites
     */
    public class DesignSprite_SpriteSheet : Design_Sprite
    {
        Vector2 frames;
        String defaultanim;

        public Dictionary<String, int> sprites;

        Vector2 framesize;

        public DesignSprite_SpriteSheet(String[] data)
            : base(data)
        {
            // frames holds the grid as columns in X and rows in Y.
            frames = Helper.parseV2(data[4]);

            sprites = new Dictionary<string, int>();
            // Entries are separated by '|' and each is name;cell. A repeated name makes
            // Dictionary.Add throw, and the first entry becomes the fallback for unknown names.
            foreach (String sprite in data[5].Split('|'))
            {
                String[] spritedata = sprite.Split(';');
                sprites.Add(spritedata[0], int.Parse(spritedata[1]));
                if (sprites.Count == 1)
                    defaultanim = spritedata[0];
            }

            // The frame size comes from the right texture when there is one, else from the left.
            // For example, a 256x128 texture with a 4x2 grid gives 64x64 frames.
            if (spriteright == null)
                framesize = new Vector2(spriteleft.Width / frames.X, spriteleft.Height / frames.Y);
            else
                framesize = new Vector2(spriteright.Width / frames.X, spriteright.Height / frames.Y);
        }

        public override Visual createInstance(Entity entity)
        {
            return new Visual_Sprite(entity.screen, entity.id, entity, this);
        }

        public override void draw(SpriteBatch s, String subimage, Vector2 position, Vector2 size, Vector2 origin, float rotation, float distance, Direction direction, Color color)
        {
            Texture2D sprite = null;
            SpriteEffects mirror = SpriteEffects.None;

            // A missing texture for the requested side is replaced by the other side, drawn
            // mirrored.
            if (direction == Direction.Left)
            {
                sprite = spriteleft;
                if (sprite == null)
                {
                    sprite = spriteright;
                    mirror = SpriteEffects.FlipHorizontally;
                }
            }
            if (direction == Direction.Right)
            {
                sprite = spriteright;
                if (sprite == null)
                {
                    sprite = spriteleft;
                    mirror = SpriteEffects.FlipHorizontally;
                }
            }

            int cell = 0;
            if (sprites.ContainsKey(subimage))
                cell = sprites[subimage];
            else
                cell = sprites[defaultanim];

            // Cells count row by row. With 4 columns and 64x64 frames, cell 5 is column 1, row 1,
            // which gives the rectangle (64, 64, 64, 64).
            Rectangle framerect = new Rectangle((int)(Math.Floor(cell % frames.X) * framesize.X), (int)(Math.Floor(cell / frames.X) * framesize.Y), (int)framesize.X, (int)framesize.Y);
            // origin is a fraction of the frame and size is in target units, so both are converted
            // through framesize. distance is passed as the layer depth.
            s.Draw(sprite, position, framerect, color, rotation, origin * framesize, size / framesize, mirror, distance);
        }
    }
}
