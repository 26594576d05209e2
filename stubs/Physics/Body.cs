// Stand-in for the Farseer Physics 2.x API that Strength In Arms calls (NOT the real library).
// Written from the game's call sites. Units: px, ms, +Y down.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    /// <summary>A rigid body. Made by BodyFactory; starts at the origin with rotation 0.</summary>
    public class Body
    {
        internal readonly PhysicsSimulator sim;
        internal readonly float mass, moi;
        internal Vector2 pos, lv, x0, force;
        internal float rot, av, torque;
        internal float invM, invI;
        internal bool Moving, disposed;
        internal int stamp;       // bumped by every Position set (teleport), so stale contacts are dropped
        internal int fixedAngle;  // live FixedAngleJoints: rotation is locked (infinite inertia)
        internal readonly List<Geom> geoms = new List<Geom>();
        internal readonly List<IConstraint> constraints = new List<IConstraint>();

        internal Body(PhysicsSimulator sim, float mass, float moi)
        {
            this.sim = sim;
            this.mass = mass > 0 && float.IsFinite(mass) ? mass : 1f;
            this.moi = moi > 0 && float.IsFinite(moi) ? moi : this.mass;
            Enabled = true;
        }

        public Vector2 Position { get => pos; set { pos = value; stamp++; } }
        public float Rotation { get => rot; set => rot = value; }
        /// <summary>px per ms.</summary>
        public Vector2 LinearVelocity { get => lv; set => lv = value; }
        /// <summary>Static bodies never move by themselves but can be teleported and rotated.</summary>
        public bool IsStatic { get; set; }
        public bool IgnoreGravity { get; set; }
        /// <summary>False: no movement and no collision.</summary>
        public bool Enabled { get; set; }
        public float LinearDragCoefficient { get; set; }
        public object UserData { get; set; }

        /// <summary>Torque acting during the next Update.</summary>
        public void ApplyTorque(float amount) { torque += amount; }
        public void ClearForce() { force = Vector2.Zero; }
        public void ClearTorque() { torque = 0; }

        /// <summary>Removes the body, its geoms and every joint or spring using it. Safe to call twice.</summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Moving = false;
            sim.bodies.Remove(this);
            foreach (Geom g in geoms.ToArray()) g.Kill();
            foreach (IConstraint c in constraints.ToArray()) c.Dispose();
        }

        internal void Prepare()
        {
            Moving = !IsStatic && Enabled && !disposed;
            invM = Moving ? 1f / mass : 0f;
            invI = Moving && fixedAngle == 0 ? 1f / Inertia() : 0f;
            if (!Moving || fixedAngle > 0) av = 0;
        }

        /// <summary>The given moment of inertia, but at least that of the body's solid geoms (all geoms if none is solid) with the mass
        /// spread over their area: the game passes 0.1 for polygons, which would make joints ill-conditioned.</summary>
        float Inertia()
        {
            float area = 0, second = 0;
            bool anySolid = geoms.Exists(g => g.CollisionResponseEnabled);
            foreach (Geom g in geoms)
            {
                if (anySolid && !g.CollisionResponseEnabled) continue;
                g.Moments(out float a, out float j);
                area += a; second += j;
            }
            float shape = area > 1e-6f ? mass * second / area : 0;
            return float.IsFinite(shape) ? Math.Max(moi, shape) : moi;
        }

        internal Vector2 VelAt(Vector2 r) => Moving ? lv + M.Cross(av, r) : Vector2.Zero;

        internal void Impulse(Vector2 P, Vector2 r)
        {
            if (!Moving) return;
            lv += invM * P;
            av += invI * M.Cross(r, P);
        }

        internal void Shift(Vector2 P, Vector2 r)
        {
            if (!Moving) return;
            pos += invM * P;
            rot += invI * M.Cross(r, P);
        }

        internal Vector2 ToWorld(Vector2 local) => pos + M.Rot(local, rot);
        internal Vector2 ToLocal(Vector2 world) => M.Rot(world - pos, -rot);

        internal void Attach(IConstraint c)
        {
            constraints.Add(c);
        }
    }
}
