using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /// <summary>
    /// One camera slot per user id; a slot may hold null. The screen window is split among the
    /// cameras that are set. Until a user joins, the screen is drawn through one camera covering
    /// the window, and the first user's own camera takes its place.
    /// </summary>
    public class CameraManager : IEnumerable<Camera>
    {
        Screen screen;
        List<Camera> cameras;
        Camera whole;
        bool joined;

        public CameraManager(Screen screen)
        {
            this.screen = screen;
            cameras = new List<Camera>();
        }

        /// <summary>
        /// Puts a camera in the slot of the user id, replacing what was there.
        /// </summary>
        public void add(int id, Camera camera)
        {
            if (whole != null)
                whole.delete();
            whole = null;
            joined = true;

            while (cameras.Count <= id)
                cameras.Add(null);

            if (cameras[id] != null && cameras[id] != camera)
                cameras[id].delete();
            cameras[id] = camera;
            resizeCameras();
        }

        /// <summary>
        /// Removes the slot, so later users' cameras move down one slot as their controllers do,
        /// and a tracking camera follows its controller there.
        /// </summary>
        public void remove(int id)
        {
            if (id < cameras.Count)
            {
                if (cameras[id] != null)
                    cameras[id].delete();
                cameras.RemoveAt(id);
                foreach (Camera camera in cameras)
                    if (camera is Camera_Tracking && (camera as Camera_Tracking).idtrack > id)
                        (camera as Camera_Tracking).idtrack--;
                resizeCameras();
            }
        }

        /// <summary>
        /// Splits the screen window into a grid, one cell per camera in slot order: two cameras
        /// sit side by side, four make a 2x2 grid.
        /// </summary>
        public void resizeCameras()
        {
            List<Camera> active = (joined ? cameras : new List<Camera> { whole }).FindAll(c => c != null);
            if (active.Count == 0)
                return;

            Vector2 windowsize = screen.getScreenWindowSize();
            Vector2 windowposition = screen.getScreenWindowPosition();
            int columns = (int)Math.Ceiling(Math.Sqrt(active.Count));
            int rows = (int)Math.Ceiling(active.Count / (float)columns);
            int width = Math.Max(1, (int)(windowsize.X / columns));
            int height = Math.Max(1, (int)(windowsize.Y / rows));

            for (int i = 0; i < active.Count; i++)
                active[i].resize(width, height, windowposition + new Vector2((i % columns) * width, (i / columns) * height));
        }

        public void update(long ms)
        {
            foreach (Camera camera in cameras)
                if (camera != null)
                    camera.update(ms);
        }

        /// <summary>
        /// Distance from a world point to the nearest camera view, where 1 is the edge of the view
        /// and 0 its centre. With no camera the point counts as in view.
        /// </summary>
        public float getNearestCameraNormalizedDistance(Vector2 position)
        {
            float nearest = float.MaxValue;
            foreach (Camera camera in cameras)
            {
                if (camera == null)
                    continue;
                RectangleF view = camera.getAABB();
                Vector2 offset = (position - view.center) / (view.size / 2);
                nearest = Math.Min(nearest, Math.Max(Math.Abs(offset.X), Math.Abs(offset.Y)));
            }
            return nearest == float.MaxValue ? 0 : nearest;
        }

        public Viewport adjustViewport(Viewport viewport)
        {
            return viewport;
        }

        /// <summary>
        /// The users' slots, or before anyone joins, the camera covering the window.
        /// </summary>
        List<Camera> shown()
        {
            if (!joined && whole == null)
            {
                whole = new Camera(screen, 1, 1, this);
                resizeCameras();
            }
            return joined ? cameras : new List<Camera> { whole };
        }

        public IEnumerator<Camera> GetEnumerator()
        {
            return shown().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return shown().GetEnumerator();
        }
    }
}
