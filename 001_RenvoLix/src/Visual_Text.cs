/*
 * Draws an entity's text through a Design_Text, black by default, after placing it on screen and
 * culling it against the viewport.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public class Visual_Text : Visual
    {
        private Design_Text design;

        public Visual_Text(Screen screen, int prefab, Entity entity, Design_Text design)
            : base(screen, prefab, entity)
        {
            this.design = design;
            this.color = Color.Black;
        }

        public override void draw(SpriteBatch s, Viewport viewport, Vector2 s_position)
        {
            Vector2 esize = entity.size;

            // Nothing is drawn when shoulddraw is false or either size component is zero or
            // negative.
            if ((shoulddraw) && (esize.X > 0) && (esize.Y > 0))
            {
                Vector2 vrposition = Vector2.Zero;
                Vector2 rsize = Vector2.Zero;

                // At distance 3 or more, position and size are in normalized window units, offset
                // by s_position. Nearer entities go through the camera's world-to-camera mapping
                // and the draw size for their distance.
                if (entity.distance >= 3)
                {
                    vrposition = WindowNormalize.unnormalizeWindowPoint(entity.position) - s_position;
                    rsize = WindowNormalize.unnormalizeWindowSize(esize) * this.resize;
                }
                else
                {
                    vrposition = viewport.worldToCamera(entity.position, entity.distance);
                    rsize = viewport.getDrawSize(entity.distance) * esize * this.resize;
                }

                float scale = entity.distance / 4;

                // This is the bounding box of the rotated text. A 100x50 box at 45° spans about
                // 106x106, and at 90° it becomes 50x100.
                float cos = (float)Math.Abs(Math.Cos(entity.rotation));
                float sin = (float)Math.Abs(Math.Sin(entity.rotation));
                Vector2 maxsize = new Vector2(cos * rsize.X + sin * rsize.Y, sin * rsize.X + cos * rsize.Y);

                // The box is centred on the text's middle, found by rotating the offset from
                // origin to the centre.
                Vector2 center = vrposition + Helper.rotate((new Vector2(.5f, .5f) - origin) * rsize, entity.rotation);
                RectangleF maxrect = new RectangleF(center, maxsize);

                if (viewport.inView(maxrect))
                    design.draw(s, subimage, vrposition, rsize, origin, entity.rotation, scale, entity.direction, this.color);
            }
        }
    }
}
