// Stand-in for the Farseer Physics 2.x API that Strength In Arms calls (NOT the real library).
// Written from the game's call sites. Units: px, ms, +Y down.
// Anchors are stored body-local at creation (bodies are usually teleported afterwards).
using System;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    internal static class Reg
    {
        public static void Add(PhysicsSimulator sim, IConstraint c, Body a, Body b)
        {
            sim.constraints.Add(c);
            a?.Attach(c);
            if (b != null && b != a) b.Attach(c);
        }

        public static void Remove(PhysicsSimulator sim, IConstraint c, Body a, Body b)
        {
            sim.constraints.Remove(c);
            a?.constraints.Remove(c);
            b?.constraints.Remove(c);
        }
    }

    /// <summary>Pins two bodies together at a world point given at creation.</summary>
    public class RevoluteJoint : IConstraint
    {
        readonly PhysicsSimulator sim;
        readonly Body b1, b2;
        readonly Vector2 la1, la2;
        bool disposed;

        /// <summary>
        /// Joint constructors here are internal and register the joint with the simulator
        /// themselves, whereas Farseer's joint constructors are public.
        /// </summary>
        internal RevoluteJoint(PhysicsSimulator sim, Body body1, Body body2, Vector2 worldAnchor)
        {
            this.sim = sim; b1 = body1; b2 = body2;
            la1 = b1.ToLocal(worldAnchor); la2 = b2.ToLocal(worldAnchor);
            Reg.Add(sim, this, b1, b2);
        }

        /// <summary>The pin, in world coordinates (as carried by body 1).</summary>
        public Vector2 Anchor => b1.ToWorld(la1);

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Reg.Remove(sim, this, b1, b2);
        }

        Vector2 acc; float lastDt;
        bool IConstraint.IsDisposed => disposed;
        void IConstraint.Prepare(float dt) => M.WarmPoint(b1, la1, b2, la2, ref acc, ref lastDt, dt);
        void IConstraint.SolveVelocity(float dt) => acc += M.SolvePoint(b1, la1, Vector2.Zero, b2, la2, false);
        void IConstraint.SolvePosition() => M.SolvePoint(b1, la1, Vector2.Zero, b2, la2, true);
    }

    /// <summary>Pins a body to a world point.</summary>
    public class FixedRevoluteJoint : IConstraint
    {
        readonly PhysicsSimulator sim;
        readonly Body body;
        readonly Vector2 local;
        bool disposed;

        internal FixedRevoluteJoint(PhysicsSimulator sim, Body body, Vector2 worldAnchor)
        {
            this.sim = sim; this.body = body;
            Anchor = worldAnchor;
            local = body.ToLocal(worldAnchor);
            Reg.Add(sim, this, body, null);
        }

        /// <summary>The world point the body is pinned to; may be moved.</summary>
        public Vector2 Anchor { get; set; }

        bool IConstraint.IsDisposed => disposed;
        /// <summary>
        /// Dispose is reachable only through the internal interface here, while Farseer's joints
        /// expose a public Dispose.
        /// </summary>
        void IConstraint.Dispose()
        {
            if (disposed) return;
            disposed = true;
            Reg.Remove(sim, this, body, null);
        }
        Vector2 acc; float lastDt;
        void IConstraint.Prepare(float dt) => M.WarmPoint(null, Vector2.Zero, body, local, ref acc, ref lastDt, dt);
        void IConstraint.SolveVelocity(float dt) => acc += M.SolvePoint(null, Vector2.Zero, Anchor, body, local, false);
        void IConstraint.SolvePosition() => M.SolvePoint(null, Vector2.Zero, Anchor, body, local, true);
    }

    /// <summary>Drives body2.Rotation - body1.Rotation to TargetAngle (no wrapping), as strongly as a motor.</summary>
    public class AngleJoint : IConstraint
    {
        /// <summary>
        /// A fixed bias is used, with no position pass, softness or impulse cap, whereas Farseer's
        /// AngleJoint exposes BiasFactor, Softness and MaxImpulse.
        /// </summary>
        const float Beta = 0.5f;
        readonly PhysicsSimulator sim;
        readonly Body b1, b2;
        bool disposed;

        internal AngleJoint(PhysicsSimulator sim, Body body1, Body body2)
        {
            this.sim = sim; b1 = body1; b2 = body2;
            TargetAngle = b2.rot - b1.rot;
            Reg.Add(sim, this, b1, b2);
        }

        public float TargetAngle { get; set; }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Reg.Remove(sim, this, b1, b2);
        }

        bool IConstraint.IsDisposed => disposed;
        void IConstraint.Prepare(float dt) { }
        void IConstraint.SolveVelocity(float dt)
        {
            float im = b1.invI + b2.invI;
            if (!(im > 0)) return;
            float C = b2.rot - b1.rot - TargetAngle;
            float l = -(b2.av - b1.av + Beta * C / dt) / im;
            if (!float.IsFinite(l)) return;
            b1.av -= b1.invI * l;
            b2.av += b2.invI * l;
        }
        void IConstraint.SolvePosition() { }
    }

    /// <summary>Holds a body's world rotation at its value at creation (keeps it upright).</summary>
    public class FixedAngleJoint : IConstraint
    {
        readonly PhysicsSimulator sim;
        readonly Body body;
        readonly float target;
        bool disposed;

        internal FixedAngleJoint(PhysicsSimulator sim, Body body)
        {
            this.sim = sim; this.body = body;
            // The target is captured here and cannot be changed later, and rotation and spin are
            // set directly instead of through impulses; Farseer's FixedAngleJoint has a settable
            // TargetAngle.
            target = body.rot;
            body.fixedAngle++;
            Reg.Add(sim, this, body, null);
        }

        bool IConstraint.IsDisposed => disposed;
        void IConstraint.Dispose()
        {
            if (disposed) return;
            disposed = true;
            body.fixedAngle--;
            Reg.Remove(sim, this, body, null);
        }
        void IConstraint.Prepare(float dt) { if (body.Moving) body.av = 0; }
        void IConstraint.SolveVelocity(float dt) { if (body.Moving) body.av = 0; }
        void IConstraint.SolvePosition() { if (body.Moving) body.rot = target; }
    }

    /// <summary>Keeps the distance between two body-local anchors within [min, max] (a rope when min is 0).</summary>
    public class SliderJoint : IConstraint
    {
        readonly PhysicsSimulator sim;
        readonly Body b1, b2;
        readonly Vector2 la1, la2;
        readonly float min;
        bool disposed, active;
        Vector2 ra, rb, n;
        float len, mass, accMax, accMin, lastDt;

        internal SliderJoint(PhysicsSimulator sim, Body body1, Vector2 anchor1, Body body2, Vector2 anchor2, float min, float max)
        {
            this.sim = sim; b1 = body1; b2 = body2; la1 = anchor1; la2 = anchor2;
            // Only Max can be changed after creation here, while Farseer's SliderJoint lets Min be
            // set as well.
            this.min = min; Max = max;
            Reg.Add(sim, this, b1, b2);
        }

        public float Max { get; set; }

        /// <summary>Body 2's anchor in world coordinates.</summary>
        public Vector2 WorldAnchor2 => b2.ToWorld(la2);

        /// <summary>Raised once, synchronously, by Dispose (also when a body of the joint is disposed).</summary>
        public event EventHandler<EventArgs> Disposed;

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            Reg.Remove(sim, this, b1, b2);
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        bool Geometry()
        {
            ra = M.Rot(la1, b1.rot); rb = M.Rot(la2, b2.rot);
            Vector2 d = b2.pos + rb - b1.pos - ra;
            len = d.Length();
            if (!(len > 1e-4f)) return false;
            n = d / len;
            float im = M.InvMass1D(b1, ra, b2, rb, n);
            mass = im > 0 ? 1 / im : 0;
            return mass > 0 && float.IsFinite(mass);
        }

        bool IConstraint.IsDisposed => disposed;
        void IConstraint.Prepare(float dt)
        {
            // Warm start with last step's impulse (scaled to the new dt).
            float scale = lastDt > 0 ? dt / lastDt : 0;
            lastDt = dt;
            active = Geometry();
            accMax = active && float.IsFinite(accMax) ? accMax * scale : 0;
            accMin = active && float.IsFinite(accMin) && min > 0 ? accMin * scale : 0;
            if (active) { b1.Impulse(-(accMax + accMin) * n, ra); b2.Impulse((accMax + accMin) * n, rb); }
        }
        void IConstraint.SolveVelocity(float dt)
        {
            if (!active) return;
            float cdot = Vector2.Dot(n, b2.VelAt(rb) - b1.VelAt(ra));
            float l = mass * ((Max - len) / dt - cdot);
            float acc = Math.Min(accMax + l, 0);
            l = acc - accMax; accMax = acc;
            if (min > 0)
            {
                cdot += l / mass;
                float l2 = mass * ((min - len) / dt - cdot);
                float acc2 = Math.Max(accMin + l2, 0);
                l += acc2 - accMin; accMin = acc2;
            }
            b1.Impulse(-l * n, ra);
            b2.Impulse(l * n, rb);
        }
        void IConstraint.SolvePosition()
        {
            if (!Geometry()) return;
            float C = len > Max ? len - Max : (min > 0 && len < min ? len - min : 0);
            if (C == 0) return;
            Vector2 P = -0.8f * C * mass * n;
            b1.Shift(-P, ra);
            b2.Shift(P, rb);
        }
    }
}
