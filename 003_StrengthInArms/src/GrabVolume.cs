/*
 * Attaches a circular sensor geometry to a physics body and calls a handler when something in
 * collision category 14 touches it. enable and disable switch its collision detection on and off.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class GrabVolume
    {
        Geom volume;

        public GrabVolume(PhysicsSimulator physics, FarseerGames.FarseerPhysics.Dynamics.Body body, Vector2 size, Vector2 origin, CollisionEventHandler grab)
        {
            // Radius 100 with 10 edges. The offset size × (0.5 − origin) moves the circle to the
            // centre of the sprite, e.g. origin (0.5, 0.5) gives no offset, and origin (0, 0) with
            // size (40, 80) gives (20, 40).
            this.volume = GeomFactory.Instance.CreateCircleGeom(physics, body, 100, 10, size * (Vector2.One / 2 - origin), 0);
            // No collision response and no category of its own, so the circle detects overlaps
            // without pushing anything or being detected in return.
            this.volume.CollisionResponseEnabled = false;
            this.volume.CollisionCategories = CollisionCategory.None;
            this.volume.CollidesWith = CollisionCategory.Cat14;
            this.volume.OnCollision += grab;
        }

        public void enable()
        {
            this.volume.CollisionEnabled = true;
        }

        public void disable()
        {
            this.volume.CollisionEnabled = false;
        }
    }
}
