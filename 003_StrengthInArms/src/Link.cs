/*
 * A sprite stretched between two points, used for the arm segments. setLink places it at the first
 * point, sets its height to the distance between the points, and turns it toward the second point.
 * With setAutoLink it instead follows two entities each update.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class Link : Entity
    {
        protected Ec_Visual visual;

        private Entity one;
        private Entity two;

        public Link(Screen screen, Entity parent, int prefab)
        : base(screen, parent, prefab)
        {
            this.visual = base.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }

        public void setAutoLink(Entity one, Entity two)
        {
            this.one = one;
            this.two = two;
        }

        public void setLink(Vector2 one, Vector2 two)
        {
            this.position = one;
            // Only the height changes, e.g. from (0, 0) to (0, 50) gives size.Y = 50, while the
            // width stays the prefab's.
            this.size = new Vector2(this.size.X, Vector2.Distance(one, two));
            this.rotation = Helper.vector2ToAngle(two - one) + MathHelper.PiOver2;
        }

        public override bool update(long ms)
        {
            // Auto-linking works only when both entities are set; otherwise the pose from the last
            // setLink call stays.
            if (one != null && two != null)
            {
                this.position = one.position;
                this.size = new Vector2(this.size.X, Vector2.Distance(one.position, two.position));
                this.rotation = Helper.vector2ToAngle(two.position - one.position) + MathHelper.PiOver2;
            }

            return base.update(ms);
        }

        public override EntityState save()
        {
            // Returning null means a link contributes no state of its own when the scene is saved.
            return null;
        }
    }
}
