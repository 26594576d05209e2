// Stand-in for the Farseer Physics 2.x API that Strength In Arms calls (NOT the real library).
// Written from the game's call sites. Units: px, ms, +Y down.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>Called on both geoms every step they touch, each getting itself first and the same list.
    /// Returning false (from either side) skips the collision response for that step.</summary>
    public delegate bool CollisionEventHandler(Geom geometry1, Geom geometry2, ContactList contactList);

    /// <summary>The ids of the two geoms of a contact, lower id first.</summary>
    public struct ContactId
    {
        public ContactId(int geom1Index, int geom2Index) { Geom1Index = geom1Index; Geom2Index = geom2Index; }
        public int Geom1Index { get; }
        public int Geom2Index { get; }
    }

    /// <summary>A contact point. Normal is a unit vector from the lower-id geom to the higher-id geom;
    /// Separation is negative when penetrating.</summary>
    public struct Contact
    {
        public Contact(Vector2 position, Vector2 normal, float separation, ContactId contactId)
        {
            Position = position; Normal = normal; Separation = separation; ContactId = contactId;
        }
        public Vector2 Position { get; }
        public Vector2 Normal { get; }
        public float Separation { get; }
        public ContactId ContactId { get; }
    }

    /// <summary>The contacts of one geom pair; handlers may replace or remove entries and the solver uses
    /// the edited list.</summary>
    public class ContactList : List<Contact>
    {
    }

    /// <summary>A point list (a polygon outline).</summary>
    public class Vertices : List<Vector2>
    {
        public Vertices() { }
        public Vertices(ref Vector2[] vertices) : base(vertices ?? Array.Empty<Vector2>()) { }

        /// <summary>Area centroid (the mean of the points for a degenerate polygon).</summary>
        public Vector2 GetCentroid()
        {
            int n = Count;
            if (n == 0) return Vector2.Zero;
            float a = 0; Vector2 c = Vector2.Zero, mean = Vector2.Zero;
            for (int i = 0; i < n; i++)
            {
                Vector2 p = this[i], q = this[(i + 1) % n];
                float cr = M.Cross(p, q);
                a += cr; c += (p + q) * cr; mean += p;
            }
            return Math.Abs(a) > 1e-6f ? c / (3 * a) : mean / n;
        }

        /// <summary>Scales every point per axis, in place. A non-finite factor leaves that axis alone.</summary>
        public void Scale(ref Vector2 value)
        {
            float sx = float.IsFinite(value.X) ? value.X : 1, sy = float.IsFinite(value.Y) ? value.Y : 1;
            for (int i = 0; i < Count; i++) this[i] = new Vector2(this[i].X * sx, this[i].Y * sy);
        }
    }

    /// <summary>A convex collision polygon fixed to a body. Local vertices are centred on the geom's
    /// Position; the geom sits at an offset in the body frame and turns with the body.</summary>
    public class Geom
    {
        static int nextId;

        internal readonly PhysicsSimulator sim;
        internal readonly Vector2 offset;
        internal readonly float rotOffset;
        readonly Vertices local;
        readonly Vertices world = new Vertices();
        internal Vector2[] wv = Array.Empty<Vector2>(), wn = Array.Empty<Vector2>();
        internal Vector2 lo, hi;
        internal float ext;
        internal bool disposed;
        internal HashSet<Geom> ignore;

        internal Geom(PhysicsSimulator sim, Body body, Vertices localVertices, Vector2 offset, float rotationOffset)
        {
            this.sim = sim;
            Body = body;
            local = localVertices;
            this.offset = offset;
            rotOffset = rotationOffset;
            Id = Interlocked.Increment(ref nextId);
        }

        public int Id { get; }
        public Body Body { get; }
        public CollisionEventHandler OnCollision;
        /// <summary>False: the geom takes no part in collision at all (no callback).</summary>
        public bool CollisionEnabled { get; set; } = true;
        /// <summary>False: a sensor (callbacks, no response).</summary>
        public bool CollisionResponseEnabled { get; set; } = true;
        public bool IsSensor => !CollisionResponseEnabled;
        public CollisionCategory CollisionCategories { get; set; } = CollisionCategory.All;
        public CollisionCategory CollidesWith { get; set; } = CollisionCategory.All;
        public int CollisionGroup { get; internal set; }
        public float FrictionCoefficient { get; set; } = 0.5f;

        /// <summary>World position of the geom's centre (its centroid at creation).</summary>
        public Vector2 Position => Body.ToWorld(offset);

        /// <summary>The outline relative to Position, unrotated. Scaling it changes the collision shape.</summary>
        public Vertices LocalVertices => local;

        /// <summary>The outline in world coordinates (rebuilt each step).</summary>
        public Vertices WorldVertices
        {
            get
            {
                UpdateWorld();
                world.Clear();
                world.AddRange(wv);
                return world;
            }
        }

        /// <summary>Nearest point of the (solid) polygon to a point given in the geom's unrotated frame
        /// centred on Position: the point itself when inside, else the nearest point of the outline; the
        /// result is in the same frame.</summary>
        public Vector2 GetNearestPoint(ref Vector2 localPoint)
        {
            int n = local.Count;
            if (n == 0) return Vector2.Zero;
            if (n == 1) return local[0];
            int sides = 0;
            for (int i = 0; i < n; i++)
            {
                Vector2 a = local[i], e = local[(i + 1) % n] - a, d = localPoint - a;
                sides += Math.Sign(e.X * d.Y - e.Y * d.X);
            }
            if (Math.Abs(sides) == n) return localPoint;
            Vector2 best = local[0];
            float bestD = float.MaxValue;
            for (int i = 0; i < n; i++)
            {
                Vector2 a = local[i], e = local[(i + 1) % n] - a;
                float ll = e.LengthSquared();
                float t = ll > 0 ? MathHelper.Clamp(Vector2.Dot(localPoint - a, e) / ll, 0, 1) : 0;
                Vector2 p = a + e * t;
                float d = Vector2.DistanceSquared(p, localPoint);
                if (d < bestD) { bestD = d; best = p; }
            }
            return best;
        }

        public void IgnoreCollisionWith(Geom geometry)
        {
            if (geometry == null || geometry == this) return;
            (ignore ??= new HashSet<Geom>()).Add(geometry);
        }

        internal void Kill()
        {
            if (disposed) return;
            disposed = true;
            sim.geoms.Remove(this);
            Body.geoms.Remove(this);
        }

        /// <summary>Area and second moment of area about the body origin.</summary>
        internal void Moments(out float area, out float second)
        {
            area = second = 0;
            int n = local.Count;
            for (int i = 0; i < n; i++)
            {
                Vector2 p = offset + M.Rot(local[i], rotOffset), q = offset + M.Rot(local[(i + 1) % n], rotOffset);
                float cr = M.Cross(p, q);
                area += cr / 2;
                second += cr * (Vector2.Dot(p, p) + Vector2.Dot(p, q) + Vector2.Dot(q, q)) / 12;
            }
            if (area < 0) { area = -area; second = -second; }
        }

        /// <summary>Rebuilds the world outline (counter-clockwise in the maths sense), edge normals and bounds.</summary>
        internal void UpdateWorld()
        {
            int n = local.Count;
            if (wv.Length != n) { wv = new Vector2[n]; wn = new Vector2[n]; }
            Vector2 c = Position;
            float ang = Body.rot + rotOffset;
            float area = 0;
            for (int i = 0; i < n; i++) wv[i] = c + M.Rot(local[i], ang);
            for (int i = 0; i < n; i++) area += M.Cross(wv[i], wv[(i + 1) % n]);
            if (area < 0) Array.Reverse(wv);
            lo = hi = n > 0 ? wv[0] : c;
            for (int i = 0; i < n; i++)
            {
                Vector2 e = wv[(i + 1) % n] - wv[i];
                float len = e.Length();
                wn[i] = len > 1e-6f ? new Vector2(e.Y, -e.X) / len : Vector2.Zero;
                lo = Vector2.Min(lo, wv[i]); hi = Vector2.Max(hi, wv[i]);
            }
        }

        /// <summary>Convex hull (counter-clockwise, no collinear points) of points re-centred on their centroid.</summary>
        internal static Vertices Centred(Vertices input, out Vector2 centroid)
        {
            centroid = input.GetCentroid();
            List<Vector2> p = new List<Vector2>();
            foreach (Vector2 v in input) if (M.Finite(v)) p.Add(v - centroid);
            p.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            if (p.Count < 3) { Vector2[] few = p.ToArray(); return new Vertices(ref few); }
            Vector2[] h = new Vector2[2 * p.Count];
            int k = 0;
            for (int i = 0; i < p.Count; i++)
            {
                while (k >= 2 && M.Cross(h[k - 1] - h[k - 2], p[i] - h[k - 2]) <= 0) k--;
                h[k++] = p[i];
            }
            for (int i = p.Count - 2, t = k + 1; i >= 0; i--)
            {
                while (k >= t && M.Cross(h[k - 1] - h[k - 2], p[i] - h[k - 2]) <= 0) k--;
                h[k++] = p[i];
            }
            Array.Resize(ref h, Math.Max(1, k - 1));
            return new Vertices(ref h);
        }
    }

    /// <summary>Convex polygon vs convex polygon (separating axes + edge clipping).</summary>
    internal static class Narrowphase
    {
        const float EdgeTolerance = 1f; // px

        static float MaxSeparation(Geom p, Geom q, out int edge)
        {
            float best = float.MinValue; edge = 0;
            for (int i = 0; i < p.wv.Length; i++)
            {
                Vector2 n = p.wn[i], v = p.wv[i];
                float s = float.MaxValue;
                foreach (Vector2 w in q.wv) s = Math.Min(s, Vector2.Dot(n, w - v));
                if (s > best) { best = s; edge = i; }
            }
            return best;
        }

        static bool Clip(ref Vector2 p1, ref Vector2 p2, Vector2 n, float offset)
        {
            float d1 = Vector2.Dot(n, p1) - offset, d2 = Vector2.Dot(n, p2) - offset;
            if (d1 > 0 && d2 > 0) return false;
            Vector2 x = p1 + (p2 - p1) * (d1 / (d1 - d2));
            if (d1 > 0) p1 = x; else if (d2 > 0) p2 = x;
            return true;
        }

        /// <summary>Adds the contacts of a and b (a has the lower Id) closer than margin; normals a to b.</summary>
        public static void Collide(Geom a, Geom b, float margin, List<Contact> output)
        {
            if (a.wv.Length < 2 || b.wv.Length < 2) return;
            float sa = MaxSeparation(a, b, out int ea);
            if (sa > margin) return;
            float sb = MaxSeparation(b, a, out int eb);
            if (sb > margin) return;
            bool flip = sb > sa + 0.01f;
            Geom r = flip ? b : a, inc = flip ? a : b;
            int e = flip ? eb : ea;
            Vector2 n = r.wn[e];
            if (n == Vector2.Zero) return;
            Vector2 r1 = r.wv[e], r2 = r.wv[(e + 1) % r.wv.Length];
            ContactId id = new ContactId(a.Id, b.Id);
            Vector2 nOut = flip ? -n : n;

            int ie = 0; float min = float.MaxValue;
            for (int i = 0; i < inc.wn.Length; i++)
            {
                float d = Vector2.Dot(n, inc.wn[i]);
                if (d < min) { min = d; ie = i; }
            }
            Vector2 i1 = inc.wv[ie], i2 = inc.wv[(ie + 1) % inc.wv.Length];
            Vector2 t = Vector2.Normalize(r2 - r1);
            int before = output.Count;
            float incLength = Vector2.Distance(i1, i2);
            if (Clip(ref i1, ref i2, -t, -Vector2.Dot(t, r1)) && Clip(ref i1, ref i2, t, Vector2.Dot(t, r2)))
            {
                // A sliver overlap (the face is only grazed at a corner) is ignored: otherwise a body sliding
                // over a row of tiles catches on the side face of the next tile at every seam.
                if (Vector2.Distance(i1, i2) < EdgeTolerance && incLength >= EdgeTolerance) return;
                foreach (Vector2 p in new[] { i1, i2 })
                {
                    float s = Vector2.Dot(n, p - r1);
                    if (s <= margin) output.Add(new Contact(p, nOut, s, id));
                }
            }
            if (output.Count == before)
            {
                // Fallback: the deepest point of the incident polygon.
                Vector2 best = inc.wv[0]; float bs = float.MaxValue;
                foreach (Vector2 p in inc.wv)
                {
                    float s = Vector2.Dot(n, p - r1);
                    if (s < bs) { bs = s; best = p; }
                }
                if (bs <= margin) output.Add(new Contact(best, nOut, bs, id));
            }
        }
    }
}
