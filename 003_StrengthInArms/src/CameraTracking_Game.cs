/*
 * A tracking camera that owns two render targets the size of its view and two shaders taken from
 * ShaderManager. drawDistanceMap renders visuals into the distance map, storing each visual's true
 * distance in the blue channel of its color. drawLightMap then renders lights additively into the
 * light map, with the distance map bound as a second texture, so the distance map must be drawn
 * first in a frame. getLightMap hands the result to later drawing. resize and delete dispose of
 * the targets, and resize recreates them at the new size.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Strength_In_Arms
{
    /// <summary>
    /// CameraTracking class with support for light and distance maps 
    /// </summary>
    public class CameraTracking_Game : Camera_Tracking
    {
        //DistanceMap used to calculate true distance
        private RenderTarget2D distancemap;
        //Lightmap used at the end to apply lighting
        private RenderTarget2D lightmap;
        //shader used to create distancemap
        private Effect distancefx;
        //shader used to create lightmap
        private Effect lightfx;

        public CameraTracking_Game(Screen screen, int width, int height, CameraManager manager)
            : base(screen, width, height, manager)
        {
            // Both targets match the camera's width and height in pixels, so they line up with the
            // camera's output.
            this.distancemap = new RenderTarget2D(Base.graphics.GraphicsDevice, width, height);
            this.lightmap = new RenderTarget2D(Base.graphics.GraphicsDevice, width, height);
            this.distancefx = ShaderManager.getEffect(1);
            this.lightfx = ShaderManager.getEffect(2);
        }

        public override void delete()
        {
            this.distancemap.Dispose();
            this.lightmap.Dispose();
            base.delete();
        }

        public override void resize(int width, int height, Vector2 s_position)
        {
            base.resize(width, height, s_position);
            // The old targets are disposed before new ones replace them, so their GPU memory is
            // released and not left behind.
            distancemap.Dispose();
            lightmap.Dispose();
            distancemap = new RenderTarget2D(Base.graphics.GraphicsDevice, width, height);
            lightmap = new RenderTarget2D(Base.graphics.GraphicsDevice, width, height);
        }

        /// <summary>
        /// Get the calculated lightmap
        /// </summary>
        /// <returns></returns>
        public Texture2D getLightMap()
        {
            return lightmap;
        }

        /// <summary>
        /// Draw the distancemap
        /// </summary>
        /// <param name="s"></param>
        /// <param name="visuals"></param>
        public void drawDistanceMap(SpriteBatch s, List<Visual> visuals)
        {
            s.GraphicsDevice.SetRenderTarget(this.distancemap);
            s.GraphicsDevice.Clear(Color.Transparent);
            RenvoLix.Viewport vp = getViewport();
            // Immediate mode draws each sprite at once with the distance shader set, so the
            // per-visual color written just before each draw takes effect.
            s.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, distancefx);
            foreach (EffectPass pass in distancefx.CurrentTechnique.Passes)
            {
                foreach (Visual v in visuals)
                {
                    // The true distance is scaled to a byte; for example 0.5 gives 127.5, which
                    // the cast truncates to 127.
                    v.color.B = (byte)(v.getTrueDistance() * 255f);
                    v.draw(s, vp, viewport.s_position);
                }
            }
            s.End();
        }
        /// <summary>
        /// Draw the lightmap
        /// </summary>
        /// <param name="s"></param>
        /// <param name="lights"></param>
        public void drawLightMap(SpriteBatch s, List<Visual> lights)
        {
            s.GraphicsDevice.SetRenderTarget(this.lightmap);
            s.GraphicsDevice.Clear(Color.Transparent);
            RenvoLix.Viewport vp = getViewport();
            // Additive blending sums overlapping lights, so two lights on one pixel brighten it.
            s.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, null, lightfx);
            // SpriteBatch uses texture slot 0 for each sprite, so the distance map goes in slot 1,
            // where the light shader can sample it.
            s.GraphicsDevice.Textures[1] = distancemap;
            // The shader receives the viewport size as "screensize" and the light map's pixel size
            // as "viewport".
            lightfx.Parameters["screensize"].SetValue(viewport.size);
            lightfx.Parameters["viewport"].SetValue(new Vector2(lightmap.Width, lightmap.Height));
            foreach (EffectPass pass in lightfx.CurrentTechnique.Passes)
            {
                // The pass is applied after the parameters are set, so the shader uses the values
                // set above.
                pass.Apply();
                foreach (Visual v in lights)
                {
                    v.color.B = (byte)(v.getTrueDistance() * 255f);
                    v.draw(s, vp, viewport.s_position);
                }
            }
            s.End();
        }
    }
}
