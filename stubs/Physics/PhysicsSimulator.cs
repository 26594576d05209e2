// Stand-in for the Farseer Physics 2.x API that Strength In Arms calls (NOT the real library).
// Written from the game's call sites. Units: px, ms, +Y down.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>Collision category bits. Geoms A and B are tested when
    /// (A.CollidesWith &amp; B.CollisionCategories) != 0 or the other way round.</summary>
    [Flags]
    public enum CollisionCategory
    {
        None = 0,
        Cat1 = 1 << 0, Cat2 = 1 << 1, Cat3 = 1 << 2, Cat4 = 1 << 3, Cat5 = 1 << 4, Cat6 = 1 << 5,
        Cat7 = 1 << 6, Cat8 = 1 << 7, Cat9 = 1 << 8, Cat10 = 1 << 9, Cat11 = 1 << 10, Cat12 = 1 << 11,
        Cat13 = 1 << 12, Cat14 = 1 << 13, Cat15 = 1 << 14, Cat16 = 1 << 15, Cat17 = 1 << 16, Cat18 = 1 << 17,
        Cat19 = 1 << 18, Cat20 = 1 << 19, Cat21 = 1 << 20, Cat22 = 1 << 21, Cat23 = 1 << 22, Cat24 = 1 << 23,
        Cat25 = 1 << 24, Cat26 = 1 << 25, Cat27 = 1 << 26, Cat28 = 1 << 27, Cat29 = 1 << 28, Cat30 = 1 << 29,
        Cat31 = 1 << 30,
        All = int.MaxValue,
    }

    /// <summary>Joints and springs as the solver sees them.</summary>
    internal interface IConstraint
    {
        bool IsDisposed { get; }
        void Dispose();
        void Prepare(float dt);
        void SolveVelocity(float dt);
        void SolvePosition();
    }

    internal static class M
    {
        public static Vector2 Rot(Vector2 v, float a)
        {
            float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            return new Vector2(v.X * c - v.Y * s, v.X * s + v.Y * c);
        }
        public static float Cross(Vector2 a, Vector2 b) => a.X * b.Y - a.Y * b.X;
        public static Vector2 Cross(float w, Vector2 r) => new Vector2(-w * r.Y, w * r.X);
        public static bool Finite(Vector2 v) => float.IsFinite(v.X) && float.IsFinite(v.Y);
        public static float Wrap(float a)
        {
            a = (float)Math.IEEERemainder(a, 2 * Math.PI);
            return a;
        }

        /// <summary>Soft (implicit spring-damper) constraint coefficients, stable for any stiffness.</summary>
        public static void Soft(float k, float c, float dt, float invMass, float C, out float mass, out float gamma, out float bias)
        {
            gamma = dt * (c + dt * k);
            gamma = gamma > 0 ? 1f / gamma : 0f;
            bias = C * dt * k * gamma;
            float im = invMass + gamma;
            mass = im > 0 ? 1f / im : 0f;
        }

        /// <summary>Point-to-point constraint between a body-local point of a (or a world point when a is null)
        /// and a body-local point of b; velocity pass, or position pass when position is true.</summary>
        public static Vector2 SolvePoint(Body a, Vector2 la, Vector2 worldA, Body b, Vector2 lb, bool position)
        {
            Vector2 ra = a != null ? Rot(la, a.rot) : Vector2.Zero;
            Vector2 pa = a != null ? a.pos + ra : worldA;
            Vector2 rb = Rot(lb, b.rot);
            float mA = a?.invM ?? 0, iA = a?.invI ?? 0, mB = b.invM, iB = b.invI;
            float k11 = mA + mB + iA * ra.Y * ra.Y + iB * rb.Y * rb.Y;
            float k12 = -iA * ra.X * ra.Y - iB * rb.X * rb.Y;
            float k22 = mA + mB + iA * ra.X * ra.X + iB * rb.X * rb.X;
            float det = k11 * k22 - k12 * k12;
            if (!(det > 0)) return Vector2.Zero;
            Vector2 e = position ? (b.pos + rb - pa) * 0.8f
                                 : b.VelAt(rb) - (a != null ? a.VelAt(ra) : Vector2.Zero);
            Vector2 P = -new Vector2(k22 * e.X - k12 * e.Y, k11 * e.Y - k12 * e.X) / det;
            if (!Finite(P)) return Vector2.Zero;
            if (position) { a?.Shift(-P, ra); b.Shift(P, rb); }
            else { a?.Impulse(-P, ra); b.Impulse(P, rb); }
            return P;
        }

        /// <summary>Warm start of a point joint: re-applies last step's impulse, scaled to the new dt.</summary>
        public static void WarmPoint(Body a, Vector2 la, Body b, Vector2 lb, ref Vector2 acc, ref float lastDt, float dt)
        {
            acc = lastDt > 0 && Finite(acc) ? acc * (dt / lastDt) : Vector2.Zero;
            lastDt = dt;
            a?.Impulse(-acc, a != null ? Rot(la, a.rot) : Vector2.Zero);
            b.Impulse(acc, Rot(lb, b.rot));
        }

        /// <summary>Inverse effective mass of a 1-D constraint along n acting at ra on a and rb on b.</summary>
        public static float InvMass1D(Body a, Vector2 ra, Body b, Vector2 rb, Vector2 n)
        {
            float ca = Cross(ra, n), cb = Cross(rb, n);
            return a.invM + b.invM + a.invI * ca * ca + b.invI * cb * cb;
        }
    }

    /// <summary>The world: bodies, geoms, joints and springs added by the factories, stepped by Update.</summary>
    public class PhysicsSimulator
    {
        const float MaxStep = 20f;          // ms; one step per frame at 30..60+ fps, sub-steps beyond
        const int MaxSubSteps = 10;         // time beyond MaxSubSteps*MaxStep in one Update is dropped
        internal const float Margin = 0.5f; // px; contacts this close are reported (resting contact)
        const float MaxCorrection = 5f;     // px per position iteration
        const float AngularDrag = 0.002f;   // per ms
        const float MaxAngularVelocity = 0.02f; // rad/ms, for spin from torque (joints are not capped)

        internal Vector2 gravity;
        internal readonly List<Body> bodies = new List<Body>();
        internal readonly List<Geom> geoms = new List<Geom>();
        internal readonly List<IConstraint> constraints = new List<IConstraint>();
        readonly List<SolverContact> contacts = new List<SolverContact>();
        readonly List<Geom> active = new List<Geom>();

        public int Iterations { get; set; } = 10;
        public float AllowedPenetration { get; set; } = 0.005f;

        public PhysicsSimulator(Vector2 gravity) { this.gravity = gravity; }

        /// <summary>Advances the world by dt milliseconds (dt &lt;= 0 does nothing).</summary>
        public void Update(float dt)
        {
            if (!(dt > 0) || float.IsInfinity(dt)) return;
            // Farseer advances one step per Update, whereas here the call is split into sub-steps
            // of at most 20 ms. A dt of 50 gives three steps of about 16.7 ms. A dt of 500 gives h
            // = 20 capped at ten steps, so only 200 ms are simulated.
            int n = (int)Math.Ceiling(dt / MaxStep);
            float h = dt / n;
            if (n > MaxSubSteps) n = MaxSubSteps;
            for (int i = 0; i < n; i++) Step(h);
            foreach (Body b in bodies.ToArray()) { b.force = Vector2.Zero; b.torque = 0; }
        }

        void Step(float h)
        {
            Body[] bs = bodies.ToArray();
            foreach (Body b in bs)
            {
                b.Prepare();
                if (!b.Moving) continue;
                Vector2 acc = b.force * b.invM + (b.IgnoreGravity ? Vector2.Zero : gravity);
                b.lv += acc * h;
                if (b.LinearDragCoefficient > 0) b.lv /= 1 + b.LinearDragCoefficient * b.invM * h;
                if (b.invI > 0)
                {
                    b.av += b.torque * b.invI * h;
                    b.av /= 1 + AngularDrag * h;
                    b.av = MathHelper.Clamp(b.av, -MaxAngularVelocity, MaxAngularVelocity);
                }
            }

            contacts.Clear();
            Detect(h);

            // Handlers may have changed bodies (static, enabled, teleported, disposed): re-read them.
            foreach (Body b in bs) { b.Prepare(); b.x0 = b.pos; }
            contacts.RemoveAll(c => !c.Valid());
            foreach (SolverContact c in contacts) c.Prepare(AllowedPenetration);
            List<IConstraint> cs = new List<IConstraint>(constraints);
            cs.RemoveAll(c => c.IsDisposed);
            foreach (IConstraint c in cs) c.Prepare(h);

            // Gauss-Seidel, alternating the order each iteration so long chains converge faster.
            int iters = Math.Max(1, Iterations);
            for (int it = 0; it < iters; it++)
            {
                for (int i = 0; i < cs.Count; i++) cs[it % 2 == 0 ? i : cs.Count - 1 - i].SolveVelocity(h);
                foreach (SolverContact c in contacts) c.SolveVelocity(h);
            }

            foreach (Body b in bs)
            {
                if (!b.Moving) continue;
                b.pos += b.lv * h;
                b.rot += b.av * h;
            }

            int piters = Math.Max(3, iters);
            for (int it = 0; it < piters; it++)
            {
                for (int i = 0; i < cs.Count; i++) cs[it % 2 == 0 ? i : cs.Count - 1 - i].SolvePosition();
                foreach (SolverContact c in contacts) c.SolvePosition(MaxCorrection);
            }
        }

        void Detect(float h)
        {
            active.Clear();
            foreach (Geom g in geoms)
            {
                Body b = g.Body;
                if (g.disposed || !g.CollisionEnabled || b.disposed || !b.Enabled || g.LocalVertices.Count < 2) continue;
                g.ext = Margin + (b.Moving ? b.lv.Length() * h : 0);
                g.UpdateWorld();
                if (!M.Finite(g.lo) || !M.Finite(g.hi)) continue;
                active.Add(g);
            }
            active.Sort((p, q) => (p.lo.X - p.ext).CompareTo(q.lo.X - q.ext));
            Geom[] arr = active.ToArray();
            List<Contact> found = new List<Contact>(4);
            for (int i = 0; i < arr.Length; i++)
            {
                Geom a = arr[i];
                float right = a.hi.X + a.ext;
                for (int j = i + 1; j < arr.Length; j++)
                {
                    Geom b = arr[j];
                    if (b.lo.X - b.ext > right || a.disposed || !a.CollisionEnabled) break;
                    if (b.disposed || !b.CollisionEnabled) continue;  // changed by a handler this step
                    if (b.lo.Y - b.ext > a.hi.Y + a.ext || a.lo.Y - a.ext > b.hi.Y + b.ext) continue;
                    if (!Pairs(a, b)) continue;
                    Geom lo = a.Id < b.Id ? a : b, hi = a.Id < b.Id ? b : a;
                    Collide(lo, hi, found);
                }
            }
        }

        static bool Pairs(Geom a, Geom b)
        {
            if (a.Body == b.Body) return false;
            if (a.Body.IsStatic && b.Body.IsStatic) return false;
            if ((a.CollidesWith & b.CollisionCategories) == 0 && (b.CollidesWith & a.CollisionCategories) == 0) return false;
            if (a.CollisionGroup != 0 && a.CollisionGroup == b.CollisionGroup) return false;
            if ((a.ignore != null && a.ignore.Contains(b)) || (b.ignore != null && b.ignore.Contains(a))) return false;
            return true;
        }

        void Collide(Geom lo, Geom hi, List<Contact> found)
        {
            bool solid = lo.CollisionResponseEnabled && hi.CollisionResponseEnabled;
            float margin = solid ? lo.ext + hi.ext - Margin : Margin;
            found.Clear();
            Narrowphase.Collide(lo, hi, margin, found);
            if (found.Count == 0) return;
            bool touching = false;
            foreach (Contact c in found) if (c.Separation <= Margin) touching = true;

            if (!touching)
            {
                // Speculative contact: keeps a fast body from passing through, no callback yet.
                if (solid) foreach (Contact c in found) contacts.Add(new SolverContact(lo, hi, c));
                return;
            }

            ContactList cl = new ContactList();
            cl.AddRange(found);
            bool ok = Fire(lo, hi, cl);
            ok &= Fire(hi, lo, cl);
            if (!ok || lo.disposed || hi.disposed || !lo.CollisionResponseEnabled || !hi.CollisionResponseEnabled) return;
            foreach (Contact c in cl) contacts.Add(new SolverContact(lo, hi, c));
        }

        static bool Fire(Geom self, Geom other, ContactList cl)
        {
            CollisionEventHandler h = self.OnCollision;
            if (h == null || self.disposed || other.disposed) return true;
            bool ok = true;
            foreach (CollisionEventHandler d in h.GetInvocationList()) ok &= d(self, other, cl);
            return ok;
        }
    }

    /// <summary>One contact point in the solver: linear response only (no spin from contacts), Coulomb
    /// friction, no restitution, speculative for positive separation.</summary>
    internal sealed class SolverContact
    {
        readonly Body a, b;
        readonly int stampA, stampB;
        Vector2 n;
        readonly float s, mu;
        float mass, accN, accT, slop;

        public SolverContact(Geom ga, Geom gb, Contact c)
        {
            a = ga.Body; b = gb.Body; stampA = a.stamp; stampB = b.stamp;
            float len = c.Normal.Length();
            n = len > 1e-6f && float.IsFinite(len) ? c.Normal / len : Vector2.Zero;
            s = c.Separation;
            mu = (float)Math.Sqrt(Math.Max(0, ga.FrictionCoefficient) * Math.Max(0, gb.FrictionCoefficient));
        }

        public bool Valid() => n != Vector2.Zero && float.IsFinite(s) && !a.disposed && !b.disposed
                               && a.stamp == stampA && b.stamp == stampB && (a.Moving || b.Moving);

        public void Prepare(float allowedPenetration)
        {
            float im = a.invM + b.invM;
            mass = im > 0 ? 1 / im : 0;
            slop = Math.Max(0, allowedPenetration);
        }

        public void SolveVelocity(float h)
        {
            if (mass == 0) return;
            // Velocities are read and impulses applied at the centres of mass, whereas Farseer
            // applies contact impulses at the contact point and uses each geom's restitution
            // coefficient.
            Vector2 dv = b.VelAt(Vector2.Zero) - a.VelAt(Vector2.Zero);
            float vn = Vector2.Dot(dv, n);
            float allowed = s > 0 ? -s / h : 0;
            float l = mass * (allowed - vn);
            float acc = Math.Max(accN + l, 0);
            l = acc - accN; accN = acc;
            Vector2 t = new Vector2(-n.Y, n.X);
            float lt = -mass * Vector2.Dot(dv, t);
            float max = mu * accN;
            float accT2 = MathHelper.Clamp(accT + lt, -max, max);
            lt = accT2 - accT; accT = accT2;
            Vector2 P = l * n + lt * t;
            if (!M.Finite(P)) return;
            a.Impulse(-P, Vector2.Zero);
            b.Impulse(P, Vector2.Zero);
        }

        public void SolvePosition(float maxCorrection)
        {
            if (mass == 0) return;
            float sep = s + Vector2.Dot((b.pos - b.x0) - (a.pos - a.x0), n);
            float C = sep + slop;
            if (!(C < 0)) return;
            float corr = Math.Min(-C * 0.6f, maxCorrection);
            Vector2 P = corr * mass * n;
            a.Shift(-P, Vector2.Zero);
            b.Shift(P, Vector2.Zero);
        }
    }
}
