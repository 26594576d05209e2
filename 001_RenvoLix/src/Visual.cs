using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Visual aspect of an entity. Draws and animates the entity.
/// </summary>
namespace RenvoLix {
    /// <summary>
    /// Base for an entity's drawn form. It holds the anchor origin as a fraction of size (the
    /// centre by default), an extra resize factor, a subimage name and a colour. update drives a
    /// flash value from 0 to 0.5, which subclasses read through getFlash: either a timed flash that
    /// fades out or a repeating flux. Visuals sort by their entity's distance.
    /// </summary>
    public abstract class Visual : IComparable<Visual> {
        const float FLASHFULL = 1000f, FLUXSTRENGTH = 0.5f, FLUXSPEED = 0.0008f;

        protected Screen screen;
        protected Entity entity;

        public Vector2 origin, resize;
        public string subimage;
        public Color color = new Color(0f, 1f, 0f, 1f);

        private float flash = 0, flashtimer = 0;

        protected bool fluxing = false;
        protected float fluxstate = 0;

        public bool shoulddraw = true;

        public Visual(Screen screen, int prefab, Entity entity) {
            this.screen = screen;
            this.entity = entity;

            origin = Vector2.One / 2;
            resize = Vector2.One;
        }

        public virtual void delete() {
        }

        /// <summary>
        /// Gets the raw distance of this visual.
        /// </summary>
        /// <returns>
        /// The distance of the entity.
        /// </returns>
        public float getDistance() {
            return entity.distance;
        }

        /// <summary>
        /// Gets the 'true' distance of this visual for use in media, effectively capping the distance at 1 from screen.
        /// </summary>
        /// <returns>
        /// The 'true' distance of this entity.
        /// </returns>
        public float getTrueDistance() {
            // Maps distance to 0..1: below 1 it halves, from 1 to 2 it stays at 0.5, between 2 and
            // 3 it gives d/2 - 0.5 (2.5 gives 0.75), and from 3 up it is 1. The pieces meet at 2
            // and 3.
            if (entity.distance < 1) {
                return entity.distance * 0.5f;
            }
            else if (entity.distance > 2 && entity.distance < 3) {
                return (entity.distance * 0.5f) - 0.5f;
            }
            else if (entity.distance >= 3) {
                return 1f;
            }
            else {
                return 0.5f;
            }
        }

        /// <summary>
        /// Sets the flash (usage varies by media type) of the entity.
        /// </summary>
        public void setFlash() {
            // A full flash lasts 1000 ms.
            flashtimer = FLASHFULL;
        }

        /// <summary>
        /// Sets the flash (usage varies by media type) of the entity.
        /// </summary>
        /// <param name="time">Flash time in ms</param>
        public void setFlash(long time) {
            flashtimer = time;
        }

        /// <summary>
        /// Gets the flash (usage varies by media type) of the entity.
        /// </summary>
        public float getFlash() {
            return flash;
        }

        /// <summary>
        /// Begins fluxing the visual, continuously fades the visual in and out.
        /// </summary>
        public void flux() 
        {
            fluxing = true;
            fluxstate = 0f;
        }

        /// <summary>
        /// Ends fluxing of the visual.
        /// </summary>
        public void endFlux()
        {
            fluxing = false;
            fluxstate = 0f;
        }
        
        /// <summary>
        /// Updates the visual, animating it, etc.
        /// </summary>
        /// <param name="ms">Time in milliseconds since last update</param>
        public virtual void update(long ms) {

            // Updating flash
            if (flashtimer > 0) {
                // The timer keeps counting down even while fluxing, and stops at 0.
                flashtimer -= ms;
                flashtimer = Math.Max(flashtimer, 0);
            }

            if(fluxing)
            {
                // The state rises by 0.0008 per ms and drops by 1 once it passes 0.5, so it runs
                // from -0.5 to 0.5. Its absolute value goes 0 to 0.5 and back to 0 every 1250 ms.
                // The loop handles long frames.
                fluxstate += FLUXSPEED * ms;
                while (fluxstate > FLUXSTRENGTH)
                    fluxstate -= 1;
                flash = Math.Abs(fluxstate);
            }
            else
            {
                // A full 1000 ms flash stays at 0.5 for the first 500 ms and then fades linearly
                // to 0. A shorter setFlash time starts below the cap.
                flash = Math.Min(FLUXSTRENGTH, flashtimer / FLASHFULL);
            }
        }

        /// <summary>
        /// Draws the visual using a SpriteBatch.
        /// </summary>
        /// <param name="s">A spritebatch to use for drawing</param>
        /// <param name="viewport">The active viewport</param>
        /// <param name="s_position">Position of the viewport (centre)</param>
        public abstract void draw(SpriteBatch s, Viewport viewport, Vector2 s_position);

        /// <summary>
        /// Sorts visuals by entity distance.
        /// </summary>
        public int CompareTo(Visual other) {
            // A visual without an entity compares equal to any other.
            if(entity == null || other.entity == null) { return 0; }
            return entity.distance.CompareTo(other.entity.distance);
        }
    }
}
