// Stand-in for the Farseer Physics 2.x API that Strength In Arms calls (NOT the real library).
// Written from the game's call sites. Units: px, ms, +Y down.
// Each factory registers what it creates with the given simulator; Dispose removes it again.
using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        BodyFactory() { }
        public static BodyFactory Instance { get; } = new BodyFactory();

        public Body CreateBody(PhysicsSimulator physicsSimulator, float mass, float momentOfInertia)
        {
            Body b = new Body(physicsSimulator, mass, momentOfInertia);
            physicsSimulator.bodies.Add(b);
            return b;
        }

        public Body CreateCircleBody(PhysicsSimulator physicsSimulator, float radius, float mass)
            => CreateBody(physicsSimulator, mass, mass * radius * radius / 2);

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
            => CreateBody(physicsSimulator, mass, mass * (width * width + height * height) / 12);
    }

    public class GeomFactory
    {
        GeomFactory() { }
        public static GeomFactory Instance { get; } = new GeomFactory();

        /// <summary>A convex polygon (the hull of the vertices, either winding), re-centred on its centroid and
        /// placed at offset in the body frame. The grid size is ignored.</summary>
        public Geom CreatePolygonGeom(PhysicsSimulator physicsSimulator, Body body, Vertices vertices, Vector2 offset, float rotationOffset, float collisionGridSize)
        {
            Vertices local = Geom.Centred(vertices ?? new Vertices(), out _);
            return Add(physicsSimulator, new Geom(physicsSimulator, body, local, offset, rotationOffset));
        }

        /// <summary>A circle as a regular polygon with numberOfEdges sides, centred at offset in the body frame.</summary>
        public Geom CreateCircleGeom(PhysicsSimulator physicsSimulator, Body body, float radius, int numberOfEdges, Vector2 offset, float collisionGridSize)
        {
            int n = Math.Max(3, numberOfEdges);
            Vertices v = new Vertices();
            for (int i = 0; i < n; i++)
            {
                double a = 2 * Math.PI * i / n;
                v.Add(new Vector2((float)Math.Cos(a) * radius, (float)Math.Sin(a) * radius));
            }
            return CreatePolygonGeom(physicsSimulator, body, v, offset, 0, collisionGridSize);
        }

        static Geom Add(PhysicsSimulator sim, Geom g)
        {
            sim.geoms.Add(g);
            g.Body.geoms.Add(g);
            return g;
        }
    }

    public class JointFactory
    {
        JointFactory() { }
        public static JointFactory Instance { get; } = new JointFactory();

        public RevoluteJoint CreateRevoluteJoint(PhysicsSimulator physicsSimulator, Body body1, Body body2, Vector2 initialAnchorPosition)
            => new RevoluteJoint(physicsSimulator, body1, body2, initialAnchorPosition);

        public FixedRevoluteJoint CreateFixedRevoluteJoint(PhysicsSimulator physicsSimulator, Body body, Vector2 anchor)
            => new FixedRevoluteJoint(physicsSimulator, body, anchor);

        public AngleJoint CreateAngleJoint(PhysicsSimulator physicsSimulator, Body body1, Body body2)
            => new AngleJoint(physicsSimulator, body1, body2);

        public FixedAngleJoint CreateFixedAngleJoint(PhysicsSimulator physicsSimulator, Body body)
            => new FixedAngleJoint(physicsSimulator, body);

        /// <summary>anchor1 and anchor2 are body-local.</summary>
        public SliderJoint CreateSliderJoint(PhysicsSimulator physicsSimulator, Body body1, Vector2 anchor1, Body body2, Vector2 anchor2, float min, float max)
            => new SliderJoint(physicsSimulator, body1, anchor1, body2, anchor2, min, max);
    }

    public class SpringFactory
    {
        SpringFactory() { }
        public static SpringFactory Instance { get; } = new SpringFactory();

        /// <summary>attachPoint1 and attachPoint2 are body-local.</summary>
        public LinearSpring CreateLinearSpring(PhysicsSimulator physicsSimulator, Body body1, Vector2 attachPoint1, Body body2, Vector2 attachPoint2, float springConstant, float dampingConstant)
            => new LinearSpring(physicsSimulator, body1, attachPoint1, body2, attachPoint2, springConstant, dampingConstant);

        public HingeSpring CreateHingeSpring(PhysicsSimulator physicsSimulator, Body body1, Body body2, float springConstant, float dampingConstant)
            => new HingeSpring(physicsSimulator, body1, body2, springConstant, dampingConstant);

        public FixedAngleSpring CreateFixedAngleSpring(PhysicsSimulator physicsSimulator, Body body, float springConstant, float dampingConstant)
            => new FixedAngleSpring(physicsSimulator, body, springConstant, dampingConstant);
    }
}
