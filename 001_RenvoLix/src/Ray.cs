/*
 * Holds one window position and converts it to a world position at any distance through a
 * Viewport, so a point given at one distance can be read back at another. As in InputState,
 * distances of 3 or more use normalized window coordinates instead.
 */
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public class Ray
    {
        Viewport viewport;
        Vector2 windowposition;

        public Ray(Viewport viewport, Vector2 windowposition)
        {
            this.viewport = viewport;
            this.windowposition = windowposition;
        }

        public Ray(Viewport viewport, Vector2 position, float distance)
        {
            this.viewport = viewport;
            this.windowposition = viewport.cameraToWindow(viewport.worldToCamera(position, distance));
        }

        public Vector2 getPosition(float distance)
        {
            if (distance >= 3)
            {
                return WindowNormalize.normalizeWindowPoint(windowposition);
            }
            else
                return this.viewport.cameraToWorld(this.viewport.windowToCamera(windowposition), distance);
        }
    }
}
