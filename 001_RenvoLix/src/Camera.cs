/*
 * Renders a list of Visuals into an off-screen render target through a shader effect, then draws
 * that target onto the screen as one scaled sprite. A Viewport holds an np position and zoom plus
 * an fp position and zoom. getViewport derives the fp position from the np one on each call and
 * passes the result through the optional CameraManager. resize rebuilds the target and resets the
 * screen placement, both zooms and the position. Subclasses steer the camera by overriding
 * getPointOfInterest and update.
 */
using System.Collections.Generic;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public class Camera
    {
        public const float BORDER = 1.5f;

        protected Screen screen;
        protected CameraManager manager;
        /// <summary>
        /// Owned by this camera: resize and delete dispose it, and draw renders into it.
        /// </summary>
        protected RenderTarget2D buffer;
        protected Effect objectfx;
        protected Viewport viewport;

        public Camera(Screen screen, int width, int height, CameraManager manager)
        {
            this.screen = screen;
            this.manager = manager;
            this.buffer = new RenderTarget2D(Base.graphics.GraphicsDevice, width, height);
            this.objectfx = ShaderManager.getEffect(0);
            this.viewport = new Viewport(new Vector2(width, height));
        }

        public virtual void delete()
        {
            this.buffer.Dispose();
        }

        public virtual void resize(int width, int height, Vector2 s_position)
        {
            this.buffer.Dispose();
            this.buffer = new RenderTarget2D(Base.graphics.GraphicsDevice, width, height);

            this.viewport.size = new Vector2(width, height);
            this.viewport.s_size = new Vector2(width, height);
            this.viewport.s_position = s_position;
            // Rounded so the buffer is drawn at whole screen pixels.
            this.viewport.s_position.X = (float)Math.Round(this.viewport.s_position.X);
            this.viewport.s_position.Y = (float)Math.Round(this.viewport.s_position.Y);

            // npcamzoom becomes the larger of the two fitted scales, so it starts no lower than
            // fpcamzoom.
            float maxposzoom = Helper.scaleToFitOut(this.screen.maxcamera,this.screen.getScreenWindowSize());
            float minposzoom = Helper.scaleToFit(this.screen.mincamera, this.screen.getScreenWindowSize());
            this.viewport.npcamzoom = Math.Max(minposzoom,maxposzoom);
            this.viewport.fpcamzoom = maxposzoom;

            // Recentres on the point of interest, which subclasses override, then clamps the view
            // inside the screen bounds.
            this.viewport.npposition = this.getPointOfInterest();
            this.viewport.limit(this.screen.bounds);
        }

        public RectangleF getAABB()
        {
            // Width and height are the view size in world units: an 800 by 600 viewport at
            // npcamzoom 2 covers 400 by 300, starting at npposition.
            return new RectangleF(this.viewport.npposition.X, this.viewport.npposition.Y, this.viewport.size.X / this.viewport.npcamzoom, this.viewport.size.Y / this.viewport.npcamzoom);
        }

        public virtual Vector2 getPointOfInterest()
        {
            return this.viewport.npposition;
        }

        public Viewport getViewport()
        {
            Vector2 npcameraview = this.viewport.size / this.viewport.npcamzoom;
            Vector2 fpcameraview = this.viewport.size / this.viewport.fpcamzoom;
            // Maps npposition's fraction of its travel range onto the fp travel range, per axis:
            // with bounds 1000, np view 400, fp view 600 and npposition 300, the fraction is
            // 300/600 = 0.5 and fpposition becomes 0.5 * 400 = 200.
            this.viewport.fpposition = this.viewport.npposition / (this.screen.bounds - npcameraview) * (this.screen.bounds - fpcameraview);
            // When a view is exactly as wide as the bounds and the position is 0, the division is
            // 0/0; the resulting NaN is reset to 0.
            if (float.NaN.Equals(this.viewport.fpposition.X))
                this.viewport.fpposition.X = 0;
            if (float.NaN.Equals(this.viewport.fpposition.Y))
                this.viewport.fpposition.Y = 0;

            // Without a manager the camera's own viewport is returned unchanged.
            if (this.manager != null)
                return this.manager.adjustViewport(this.viewport);
            else
                return this.viewport;
        }

        public virtual void update(long ms)
        {
        }

        public virtual void draw(SpriteBatch s, List<Visual> visuals)
        {
            Base.graphics.GraphicsDevice.SetRenderTarget(this.buffer);
            // Cleared with alpha 0 so uncovered pixels stay transparent when drawSelf composites
            // the buffer.
            Base.graphics.GraphicsDevice.Clear(new Color(1,1,1,0));

            Viewport v = this.getViewport();

            // Immediate mode applies the effect to each draw as it happens; the outer loop draws
            // every visual once per pass of the current technique.
            s.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, this.objectfx);
            foreach (EffectPass pass in this.objectfx.CurrentTechnique.Passes)
            {
                foreach (Visual visual in visuals)
                {
                    // The blue channel of each visual's color is overwritten on every draw with
                    // its flash value times 255, so blue set elsewhere does not survive.
                    visual.color.B = (byte)(visual.getFlash() * 255);
                    // Visuals get the possibly manager-adjusted viewport but the camera's own
                    // s_position.
                    visual.draw(s, v, this.viewport.s_position);
                }
            }
            s.End();

        }

        public virtual void drawSelf(SpriteBatch s)
        {
            Vector2 buffervec = new Vector2(buffer.Width, buffer.Height);
            // s_origin is a fraction of the buffer, turned into pixels here, and s_size divided by
            // the buffer size gives the stretch; after resize both sizes match, so the scale is 1.
            s.Draw(this.buffer, this.viewport.s_position, null, Color.White, 0,
                this.viewport.s_origin * buffervec,
                this.viewport.s_size / buffervec, SpriteEffects.None, 0);
        }
    }
}
