/*
 * Draws an entity's sprite through its Design_Sprite, choosing window or camera placement by the
 * entity's distance. Sprites with zero size or whose rotated bounds fall outside the viewport are
 * skipped.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RenvoLix
{
    public class Visual_Sprite : Visual
    {

        Design_Sprite design;

        public Visual_Sprite(Screen screen, int prefab, Entity entity, Design_Sprite design) : base(screen, prefab, entity)
        {
            this.design = design;
        }

        public override void draw(SpriteBatch s, Viewport viewport, Vector2 s_position)
        {
            Vector2 s_size = entity.size;

            if (shoulddraw && s_size.X > 0 && s_size.Y > 0)
            {
                Vector2 position = Vector2.Zero;
                Vector2 size = Vector2.Zero;

                // Entities at distance 3 and above are drawn in window coordinates offset by
                // s_position. Nearer entities are projected through the camera and scaled by the
                // viewport's draw size for that distance.
                if (entity.distance >= 3)
                {
                    position = WindowNormalize.unnormalizeWindowPoint(entity.position) - s_position;
                    size = WindowNormalize.unnormalizeWindowSize(s_size) * resize;
                }
                else
                {
                    position = viewport.worldToCamera(entity.position, entity.distance);
                    size = viewport.getDrawSize(entity.distance) * s_size * resize;
                }

                float thickness = entity.distance / 4;

                // The cosine and sine give the rotated box's axis-aligned extent, e.g. at 90
                // degrees width and height trade places.
                float cos = (float)Math.Abs(Math.Cos(entity.rotation));
                float sin = (float)Math.Abs(Math.Sin(entity.rotation));

                Vector2 fullSize = new Vector2(cos * size.X + sin * size.Y, sin * size.X + cos * size.Y);
                // Moves from the origin point to the box centre along the rotation. For example,
                // origin (0,0), size (10,20) and no rotation give position + (5,10).
                Vector2 fullPos = position + Helper.rotate((new Vector2(0.5f, 0.5f) - origin) * size, entity.rotation);
                RectangleF sRectangle = new RectangleF(fullPos, fullSize);

                // The rotated box is used only for this test, and design.draw still receives the
                // unrotated position and size.
                if (viewport.inView(sRectangle))
                {
                    design.draw(s, subimage, position, size, origin, entity.rotation, thickness, entity.direction, color);
                }
            }
        }
    }
}
