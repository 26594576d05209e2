// Stand-in for the Farseer Physics 2.x API that Strength In Arms calls (NOT the real library).
// Written from the game's call sites. Units: px, ms, +Y down.
// Springs are solved implicitly (soft constraints), so they stay stable for any constant.
using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    /// <summary>Hooke spring with damping between two body-local attach points.</summary>
    public class LinearSpring : IConstraint
    {
        readonly PhysicsSimulator sim;
        readonly Body b1, b2;
        readonly Vector2 la1, la2;
        readonly float k, c;
        bool disposed, active;
        Vector2 ra, rb, n;
        float mass, gamma, bias, acc;

        internal LinearSpring(PhysicsSimulator sim, Body body1, Vector2 attach1, Body body2, Vector2 attach2, float springConstant, float dampingConstant)
        {
            this.sim = sim; b1 = body1; b2 = body2; la1 = attach1; la2 = attach2;
            k = Math.Max(0, springConstant); c = Math.Max(0, dampingConstant);
            RestLength = Vector2.Distance(b1.ToWorld(la1), b2.ToWorld(la2));
            Reg.Add(sim, this, b1, b2);
        }

        /// <summary>Length at which the spring pulls nothing; defaults to the length at creation.</summary>
        public float RestLength { get; set; }

        bool IConstraint.IsDisposed => disposed;
        void IConstraint.Dispose()
        {
            if (disposed) return;
            disposed = true;
            Reg.Remove(sim, this, b1, b2);
        }
        void IConstraint.Prepare(float dt)
        {
            acc = 0;
            ra = M.Rot(la1, b1.rot); rb = M.Rot(la2, b2.rot);
            Vector2 d = b2.pos + rb - b1.pos - ra;
            float len = d.Length();
            active = len > 1e-4f && (k > 0 || c > 0);
            if (!active) return;
            n = d / len;
            // Here the pull is applied as impulses from a soft constraint during the velocity
            // solve, while Farseer 2.x springs add an explicit Hooke and damping force to each
            // body in their own update, which can become unstable when the constants are very
            // stiff.
            M.Soft(k, c, dt, M.InvMass1D(b1, ra, b2, rb, n), len - RestLength, out mass, out gamma, out bias);
            active = mass > 0 && float.IsFinite(bias);
        }
        void IConstraint.SolveVelocity(float dt)
        {
            if (!active) return;
            float cdot = Vector2.Dot(n, b2.VelAt(rb) - b1.VelAt(ra));
            float l = -mass * (cdot + bias + gamma * acc);
            acc += l;
            b1.Impulse(-l * n, ra);
            b2.Impulse(l * n, rb);
        }
        void IConstraint.SolvePosition() { }
    }

    /// <summary>Springs the direction of (body1.Position - body2.Position) toward TargetAngle, i.e. pulls the
    /// bodies back onto a line at that angle (force = k * sideways offset).</summary>
    public class HingeSpring : IConstraint
    {
        readonly PhysicsSimulator sim;
        readonly Body b1, b2;
        readonly float k, c;
        bool disposed, active;
        Vector2 u;
        float mass, gamma, bias, acc;

        internal HingeSpring(PhysicsSimulator sim, Body body1, Body body2, float springConstant, float dampingConstant)
        {
            this.sim = sim; b1 = body1; b2 = body2;
            k = Math.Max(0, springConstant); c = Math.Max(0, dampingConstant);
            Vector2 d = b1.pos - b2.pos;
            TargetAngle = (float)Math.Atan2(d.Y, d.X);
            Reg.Add(sim, this, b1, b2);
        }

        public float TargetAngle { get; set; }

        bool IConstraint.IsDisposed => disposed;
        void IConstraint.Dispose()
        {
            if (disposed) return;
            disposed = true;
            Reg.Remove(sim, this, b1, b2);
        }
        void IConstraint.Prepare(float dt)
        {
            acc = 0;
            Vector2 d = b1.pos - b2.pos;
            float len = d.Length();
            active = len > 1e-4f && (k > 0 || c > 0);
            if (!active) return;
            u = new Vector2(-d.Y, d.X) / len;
            float err = M.Wrap((float)Math.Atan2(d.Y, d.X) - TargetAngle);
            M.Soft(k, c, dt, b1.invM + b2.invM, err * len, out mass, out gamma, out bias);
            active = mass > 0 && float.IsFinite(bias);
        }
        void IConstraint.SolveVelocity(float dt)
        {
            if (!active) return;
            float cdot = Vector2.Dot(u, b1.VelAt(Vector2.Zero) - b2.VelAt(Vector2.Zero));
            float l = -mass * (cdot + bias + gamma * acc);
            acc += l;
            b1.Impulse(l * u, Vector2.Zero);
            b2.Impulse(-l * u, Vector2.Zero);
        }
        void IConstraint.SolvePosition() { }
    }

    /// <summary>Springs a body's rotation back to its value at creation (0 for a new body).</summary>
    public class FixedAngleSpring : IConstraint
    {
        readonly PhysicsSimulator sim;
        readonly Body body;
        readonly float k, c, target;
        bool disposed, active;
        float mass, gamma, bias, acc;

        internal FixedAngleSpring(PhysicsSimulator sim, Body body, float springConstant, float dampingConstant)
        {
            this.sim = sim; this.body = body;
            k = Math.Max(0, springConstant); c = Math.Max(0, dampingConstant);
            target = body.rot;
            Reg.Add(sim, this, body, null);
        }

        bool IConstraint.IsDisposed => disposed;
        void IConstraint.Dispose()
        {
            if (disposed) return;
            disposed = true;
            Reg.Remove(sim, this, body, null);
        }
        void IConstraint.Prepare(float dt)
        {
            acc = 0;
            active = body.invI > 0 && (k > 0 || c > 0);
            if (!active) return;
            M.Soft(k, c, dt, body.invI, body.rot - target, out mass, out gamma, out bias);
            active = mass > 0 && float.IsFinite(bias);
        }
        void IConstraint.SolveVelocity(float dt)
        {
            if (!active) return;
            float l = -mass * (body.av + bias + gamma * acc);
            acc += l;
            body.av += body.invI * l;
        }
        void IConstraint.SolvePosition() { }
    }
}
