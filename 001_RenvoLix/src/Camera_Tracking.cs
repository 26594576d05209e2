/*
 * A camera that follows one controller on the screen, easing its zoom and position toward their
 * targets on each update.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public class Camera_Tracking : Camera
    {
        const float CAMERASPEED = 100;
        internal int idtrack;

        public Camera_Tracking(Screen screen, int width, int height, CameraManager manager) : base(screen, width, height, manager)
        {
        }

        public void init(int idtrack)
        {
            this.idtrack = idtrack;
            // Snaps straight to the tracked controller so the first updates do not ease in from
            // wherever the camera was.
            this.viewport.npposition = screen.getController(this.idtrack).getPosition();
        }

        public override Vector2 getPointOfInterest()
        {
            return screen.getController(this.idtrack).getPosition();
        }

        public override void update(long ms)
        {
            //Move zoom towards minimum scale
            float targetzoom = Helper.scaleToFit(this.screen.mincamera, this.viewport.size);
            // Each update closes ms/100 of the gap: a 16 ms frame moves the zoom 16% of the way to
            // the scale that fits mincamera.
            this.viewport.npcamzoom = this.viewport.npcamzoom + (targetzoom - this.viewport.npcamzoom) * ms / CAMERASPEED;
            // The eased zoom is held at or above fpcamzoom.
            this.viewport.npcamzoom = Math.Max(this.viewport.npcamzoom, this.viewport.fpcamzoom);
            
            //Move position towards target
            this.viewport.npposition += (this.getPointOfInterest() - this.viewport.npposition) * ms / CAMERASPEED;
            this.viewport.limit(this.screen.bounds);
        }
    }
}
