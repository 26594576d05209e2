/*
 * A serializable snapshot of a Screen's name, base class, bounds, camera limits, spawn data and
 * saved entities.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    [Serializable]
    public class ScreenState
    {
        public string baseclass;
        public string name;
        public Vector2 bounds;
        public Vector2 mincamera;
        public Vector2 maxcamera;
        public Vector2 spawnpoint;
        public int spawnid;
        public EntityState[] entities;
        
        /// <summary>
        /// A public instance field, so it is stored along with the rest of the data.
        /// </summary>
        public float VERSION = 1.0f;

        /// <summary>
        /// Leaves every field at its default except VERSION.
        /// </summary>
        public ScreenState() { }

        public ScreenState(Screen screen, BufferedList<Entity> entities)
        {
            this.baseclass = screen.baseclass;
            this.name = screen.name;

            this.bounds = screen.bounds;
            this.mincamera = screen.mincamera;
            this.maxcamera = screen.maxcamera;

            this.spawnpoint = screen.spawnpoint;
            this.spawnid = screen.spawnid;

            List<EntityState> entitylist = new List<EntityState>();
            foreach (Entity entity in entities)
            {
                EntityState state = entity.save();
                // Entities whose save returns null are left out of the snapshot.
                if (state != null)
                    entitylist.Add(state);
            }

            this.entities = entitylist.ToArray();
        }
    }
}
