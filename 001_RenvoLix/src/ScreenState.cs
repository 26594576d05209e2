using System;

namespace RenvoLix
{
    /// <summary>
    /// Serializable snapshot of a screen: its camera limits, its spawn and the entity states that
    /// can be saved.
    /// </summary>
    [Serializable]
    public class ScreenState
    {
        public string baseclass;
        public string name;
        public Microsoft.Xna.Framework.Vector2 bounds;
        public Microsoft.Xna.Framework.Vector2 mincamera;
        public Microsoft.Xna.Framework.Vector2 maxcamera;
        public Microsoft.Xna.Framework.Vector2 spawnpoint;
        public int spawnid;
        public EntityState[] entities;
        
        public float VERSION = 1.0f;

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

            System.Collections.Generic.List<EntityState> entitylist = new System.Collections.Generic.List<EntityState>();
            EntityState state;
            foreach (Entity entity in entities)
            {
                state = entity.save();
                // Entities whose save returns null are left out of the snapshot.
                if (state != null)
                    entitylist.Add(state);
            }

            this.entities = entitylist.ToArray();
        }
    }
}
