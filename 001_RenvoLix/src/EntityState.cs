/*
 * Serializable snapshot of one entity: id, position and optional extra values, with properties
 * mirroring the public fields. Screen.load uses id as the prefab number.
 */
using System;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    [Serializable]
    public class EntityState
    {
        public int id;
        public Vector2 position;
        public object[] extra;

        public int ID { get { return id; } set { id = value; } }
        public Vector2 Position { get { return position; } set { position = value; } }
        /// <summary>
        /// Reading returns an empty string when no extra values exist. Writing first creates a
        /// one-slot array if needed.
        /// </summary>
        public object Extra1 { get { return extra == null ? "" : extra[0]; } set { if (extra == null) { extra = new object[1]; } extra[0] = value; } }

        public EntityState()
        {
        }

        public EntityState(int id, Vector2 position)
        {
            this.id = id;
            this.position = position;
        }

        public EntityState(int id, Vector2 position, params object[] extra)
        {
            this.id = id;
            this.position = position;
            this.extra = extra;
        }
    }
}
