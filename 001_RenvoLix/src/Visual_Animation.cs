/*
 * Converts an entity's position, size and rotation to screen space. It culls the entity against
 * the view using its rotated bounds, then draws the design's cell for the current animation and
 * frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    /// <summary>
    /// Draws the cell of its design for the animation and frame that the synced Ec_Animation is
    /// on; before it is synced, the subimage names the animation at frame 0.
    /// </summary>
    public class Visual_Animation : Visual
    {
        DesignSprite_Animation design;
        Ec_Animation animation;

        public Visual_Animation(Screen screen, int prefab, Entity entity, DesignSprite_Animation design)
            : base(screen, prefab, entity)
        {
            this.design = design;
        }

        public void setSyncAnimation(Ec_Animation animation)
        {
            this.animation = animation;
        }

        public override void draw(SpriteBatch s, Viewport viewport, Vector2 s_position)
        {
            Vector2 s_size = entity.size;

            if (shoulddraw && s_size.X > 0 && s_size.Y > 0)
            {
                Vector2 position;
                Vector2 size;

                // Distances of 3 and above go through the window helpers instead of the camera, so
                // these entities keep their screen place as the viewport moves.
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

                float cos = (float)Math.Abs(Math.Cos(entity.rotation));
                float sin = (float)Math.Abs(Math.Sin(entity.rotation));
                // These are the bounds of the rotated rectangle: turned 90 degrees, a 40x10 sprite
                // covers 10x40.
                Vector2 area = new Vector2(cos * size.X + sin * size.Y, sin * size.X + cos * size.Y);
                // origin is the rotation pivot as a fraction of the size, so the culling box is
                // centred on the sprite's middle after rotating about that pivot.
                Vector2 centre = position + Helper.rotate((new Vector2(0.5f, 0.5f) - origin) * size, entity.rotation);

                if (viewport.inView(new RectangleF(centre, area)))
                {
                    int cell = animation == null ? design.getCell(subimage, 0) : design.getCell(animation.getCurrent(), animation.getFrame());
                    // distance / 4 becomes the layer depth, so distances 0 to 4 map onto depths 0
                    // to 1.
                    design.draw(s, cell, position, size, origin, entity.rotation, entity.distance / 4, entity.direction, color);
                }
            }
        }
    }
}
