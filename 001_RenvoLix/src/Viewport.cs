/*
 * Two-plane camera in which a far plane (fp) and a near plane (np) each have a position and zoom,
 * and a draw distance picks a blend of the two. The s_ fields place the camera's area in the
 * window. The arithmetic operators act on every field, which lets Lerp blend whole viewports.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public class Viewport
    {
        public Vector2 npposition;
        public Vector2 fpposition;
        public Vector2 size;
        public Vector2 origin;
        public float npcamzoom;
        public float fpcamzoom;

        public Vector2 s_position;
        public Vector2 s_size;
        public Vector2 s_origin;

        /// <summary>
        /// Centres the origin, starts both planes at zero with zoom 1 and makes the window area
        /// match size.
        /// </summary>
        public Viewport(Vector2 size)
        {
            npposition = Vector2.Zero;
            fpposition = Vector2.Zero;
            this.size = size;
            origin = new Vector2(0.5f, 0.5f);
            npcamzoom = 1.0f;
            fpcamzoom = 1.0f;

            s_position = Vector2.Zero;
            s_size = size;
            s_origin = Vector2.Zero;
        }

        public Viewport(Vector2 size, Vector2 s_position)
        {
            npposition = Vector2.Zero;
            fpposition = Vector2.Zero;
            this.size = size;
            origin = new Vector2(0.5f, 0.5f);
            npcamzoom = 1.0f;
            fpcamzoom = 1.0f;

            this.s_position = s_position;
            s_size = size;
            s_origin = Vector2.Zero;
        }

        public Viewport(Vector2 npposition, Vector2 fpposition, Vector2 size, Vector2 origin, float npcamzoom, float fpcamzoom, Vector2 s_position, Vector2 s_size, Vector2 s_origin)
        {
            this.npposition = npposition;
            this.fpposition = fpposition;
            this.size = size;
            this.origin = origin;
            this.npcamzoom = npcamzoom;
            this.fpcamzoom = fpcamzoom;
            this.s_position = s_position;
            this.s_size = s_size;
            this.s_origin = s_origin;
        }

        /// <summary>
        /// Distance maps to a blend weight. Below 1 it runs from far (0) to near (1), and 1 to 2
        /// stays at the near plane. From 2 to 3 it drops by 1 and so extrapolates past the near
        /// plane, and 3 and above is used as is. E.g. far zoom 1 and near zoom 2 at distance 2.5
        /// give 1 + 1.5·1 = 2.5.
        /// </summary>
        public float getDrawSize(float distance)
        {
            if (distance >= 1 && distance <= 2)
            {
                distance = 1;
            }
            if (distance > 2 && distance < 3)
            {
                distance--;
            }

            return MathHelper.Lerp(fpcamzoom, npcamzoom, distance);
        }

        public Vector2 worldToCamera(Vector2 position, float distance)
        {
            if (distance >= 1 && distance <= 2)
            {
                distance = 1;
            }
            if (distance > 2 && distance < 3)
            {
                distance--;
            }

            // Example: size (800,600), origin (0.5,0.5), near position (100,0), near zoom 2 and
            // world (150,0) at distance 1 give (400+100, 300) = (500,300).
            Vector2 fppoint = (origin * size) + ((position - fpposition) * fpcamzoom);
            Vector2 nppoint = (origin * size) + ((position - npposition) * npcamzoom);
            return Vector2.Lerp(fppoint, nppoint, distance);
        }

        public Vector2 cameraToWorld(Vector2 point, float distance)
        {
            if (distance >= 1 && distance <= 2)
            {
                distance = 1;
            }
            if (distance > 2 && distance < 3)
            {
                distance--;
            }

            // Exact inverse of worldToCamera: that is origin·size + x·lerp(zoom) −
            // lerp(position·zoom), so solving for x needs the lerped products, not lerped
            // positions.
            Vector2 pposition = Vector2.Lerp(fpposition * fpcamzoom, npposition * npcamzoom, distance);
            float pcamzoom = MathHelper.Lerp(fpcamzoom, npcamzoom, distance);

            return ((point + pposition - (origin * size)) / pcamzoom);
        }

        /// <summary>
        /// Removes the window offset, adds the s_origin share of s_size, then rescales by
        /// size/s_size.
        /// </summary>
        public Vector2 windowToCamera(Vector2 coord)
        {
            Vector2 cameracoord = coord - s_position;
            return size / s_size * ((s_origin * s_size) + cameracoord);
        }

        public Vector2 cameraToWindow(Vector2 coord)
        {
            // Applies no size/s_size scaling, so it inverts windowToCamera only when size equals
            // s_size.
            Vector2 windowcoord = coord - (s_origin * s_size);
            return (s_position + windowcoord);
        }

        public Boolean inView(RectangleF rectanglef)
        {
            return rectanglef.intersects(new RectangleF(size/2f,size));
        }

        /// <summary>
        /// Keeps the near view inside bounds centred on zero: half the visible area, size/(2·zoom),
        /// must stay within bounds/2. E.g. bounds (2000,1000), size (800,600) and zoom 1 allow x in
        /// [-600,600] and y in [-200,200]. The far plane isn't limited.
        /// </summary>
        public void limit(Vector2 bounds)
        {
            npposition = Vector2.Clamp(npposition, size / (2 * npcamzoom) - bounds / 2, bounds / 2 - size / (2 * npcamzoom));
        }

        /// <summary>
        /// A value of 0 gives one and 1 gives two; zooms and sizes blend linearly along with the
        /// positions.
        /// </summary>
        public static Viewport Lerp(Viewport one, Viewport two, float value)
        {
            return one + ((two - one) * value);
        }

        public static Viewport operator +(Viewport one, Viewport two)
        {
            Viewport viewport = new Viewport(
                one.npposition + two.npposition,
                one.fpposition + two.fpposition,
                one.size + two.size,
                one.origin + two.origin,
                one.npcamzoom + two.npcamzoom,
                one.fpcamzoom + two.fpcamzoom,
                one.s_position + two.s_position,
                one.s_size + two.s_size,
                one.s_origin + two.s_origin);
            return viewport;
        }

        public static Viewport operator -(Viewport one, Viewport two)
        {
            Viewport viewport = new Viewport(
                one.npposition - two.npposition,
                one.fpposition - two.fpposition,
                one.size - two.size,
                one.origin - two.origin,
                one.npcamzoom - two.npcamzoom,
                one.fpcamzoom - two.fpcamzoom,
                one.s_position - two.s_position,
                one.s_size - two.s_size,
                one.s_origin - two.s_origin);
            return viewport;
        }

        public static Viewport operator *(Viewport one, float two)
        {
            Viewport viewport = new Viewport(
                one.npposition * two,
                one.fpposition * two,
                one.size * two,
                one.origin * two,
                one.npcamzoom * two,
                one.fpcamzoom * two,
                one.s_position * two,
                one.s_size * two,
                one.s_origin * two);
            return viewport;
        }
    }
}
