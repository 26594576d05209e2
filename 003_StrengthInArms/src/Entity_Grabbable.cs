/*
 * A physics entity that arms can grab. getGrabPos picks the attachment point, and canGrab, grab
 * and release are hooks that by default always allow a grab and do nothing on release.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class Entity_Grabbable : Entity_Physic, IEditable
    {
        public Entity_Grabbable(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }

        public virtual Vector2 getGrabPos(Vector2 player, Vector2 aim, float maxdist)
        {
            Vector2 current = this.getNearestPoint(player);
            float score = float.MaxValue;

            // Samples GRABACCURACY + 1 points from player to aim, takes the nearest surface point
            // to each, and keeps the one within maxdist that is closest to aim; with <=, a later
            // sample wins a tie. If none is in range, the nearest point to the player is returned
            // even if it is out of reach, and Arm.grab rejects it with its own distance check.
            for (float span = 0; span <= Arm.GRABACCURACY; ++span)
            {
                Vector2 next = this.getNearestPoint(Vector2.Lerp(player, aim, span / Arm.GRABACCURACY));
                float worth = Vector2.Distance(aim, next);
                if (Vector2.Distance(player, next) <= maxdist && worth <= score)
                {
                    current = next;
                    score = worth;
                }
            }
            return current;
        }

        public virtual bool canGrab() { return true; }

        public virtual bool grab(Entity grabber) { return true; }

        public virtual void release() { }

        void IEditable.kill()
        {
            base.kill();
        }

        float IEditable.distance
        {
            get
            {
                return base.distance;
            }
        }
    }
}
