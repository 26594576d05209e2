/*
 * A decorative leaf that drifts right across the screen bounds while spinning. When it passes the
 * right edge, it restarts off the left edge at a random height and depth. save returns null, so it
 * is never stored with the level.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
    class LeafBreeze : Entity
    {
        private const float SPEED = 0.15f;
        private Ec_Visual visual;
        public LeafBreeze(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
            reset();
        }
        private void reset()
        {
            // The x value puts the sprite's right edge on the left bound, using the share of the
            // width that lies right of the origin. The y value is a random fraction of the height,
            // shifted by half the height.
            this.position = new Vector2(-screen.bounds.X / 2f - this.size.X * (1 - this.visual.visual.origin.X), Helper.getRandom() * screen.bounds.Y - screen.bounds.Y / 2f);
            // The drawing distance is 2 plus 0.9 times a random value.
            this.distance = Helper.getRandom()*0.9f+2f;
            
        }
        public override bool update(long ms)
        {
            // The movement is scaled by ms, so at 0.15 units per ms a 16 ms frame moves the leaf
            // 2.4 units.
            this.position += new Vector2(SPEED * ms, 0);
            this.rotation += 0.01f * ms;
            if (this.position.X - this.size.X * this.visual.visual.origin.X > screen.bounds.X / 2f)
            {
                reset();
            }
            return base.update(ms);
        }
        public override EntityState save()
        {
            return null;
        }
    }
}
