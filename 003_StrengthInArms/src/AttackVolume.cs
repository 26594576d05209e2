/*
 * Builds a sensor shape for a melee attack. The shape is an eight-point rectangle attached to an
 * existing physics body, and it reports overlaps to the supplied handler without pushing anything.
 * It starts disabled, so callers switch it on with enable() for the length of an attack and off
 * again with disable().
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;

namespace Strength_In_Arms
{
    public class AttackVolume
    {
        Geom volume;

        public AttackVolume(PhysicsSimulator physics, Body body, Vector2 size, Vector2 origin, CollisionEventHandler attack)
        {
            Vector2[] points = new Vector2[] {
                    new Vector2(0, 0),
                    new Vector2(size.X / 2, 0),
                    new Vector2(size.X, 0),
                    new Vector2(size.X, size.Y / 2),
                    new Vector2(size.X, size.Y),
                    new Vector2(size.X / 2, size.Y),
                    new Vector2(0, size.Y),
                    new Vector2(0, size.Y / 2)};

            Vertices volvert = new Vertices(ref points);
            // Offsets the shape so the sprite origin lines up with the body. For size (40,20) and
            // origin (0.5,0.5), the centroid (20,10) minus (20,10) gives a zero offset.
            Vector2 centroid = volvert.GetCentroid() - size * origin;

            volume = GeomFactory.Instance.CreatePolygonGeom(physics, body, volvert, centroid, 0, 0);
            volume.CollisionResponseEnabled = false;
            volume.CollisionCategories = CollisionCategory.Cat5;
            volume.CollidesWith = CollisionCategory.Cat6;
            volume.OnCollision += new CollisionEventHandler(attack);

            volume.CollisionEnabled = false;
        }

        public void enable()
        {
            volume.CollisionEnabled = true;
        }

        public void disable()
        {
            volume.CollisionEnabled = false;
        }
    }
}
