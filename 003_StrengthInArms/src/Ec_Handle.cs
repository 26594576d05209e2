using System;
using System.Collections.Generic;
using System.Linq;

using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// Ec to manage an Entity's interface for the Editor to interact with
    /// </summary>
    public class Ec_Handle : Ec
    {
        /// <summary>
        /// The owner is used as the reference point for handle offsets, rotation and callbacks.
        /// </summary>
        IEcHandles hashandles;
        /// <summary>
        /// A list index is one less than the handle index, because handle indices start at 1.
        /// </summary>
        List<EditorHandle> handles;

        /// <summary>
        /// Create the Ec_Handle
        /// </summary>
        /// <param name="screen">Screen the Entity is created on</param>
        /// <param name="prefab">Declaration Prefab of the Entity have Ec_Handle</param>
        /// <param name="hashandles">The Entity that owns this component</param>
        public Ec_Handle(Screen screen, int prefab, IEcHandles hashandles)
            : base(screen)
        {
            this.hashandles = hashandles;
            handles = new List<EditorHandle>();
            string[] pref = PrefabManager.getPrefab(prefab, "HANDLES");
            // HANDLES field 0 lists entries separated by '|'. Each entry is "prefab;offset", with
            // the offset relative to the owner.
            string[] handpref = pref[0].Split('|');
            foreach (string s in handpref)
            {
                string[] part = s.Split(';');
                addHandle(int.Parse(part[0]), Helper.parseV2(part[1]));
            }
        }

        /// <summary>
        /// Deletes the Ec
        /// </summary>
        public override void delete()
        {
            foreach (EditorHandle e in handles)
            {
                // Handles are removed without a callback, so the owner is not notified while it is
                // being deleted.
                e.destroyNoCallback();
            }
        }

        /// <summary>
        /// Load the Ec
        /// </summary>
        /// <param name="data">Data to load from</param>
        public void load(Vector2[] data)
        {
            // Only as many entries are applied as both arrays have. Extra data or extra handles
            // are left unchanged.
            for (int a = 0; a < data.Length && a < handles.Count; a++)
            {
                // Setting the position directly fires the owner's handleCallback.
                handles[a].position = data[a];
            }
        }

        /// <summary>
        /// Add a new handle
        /// </summary>
        /// <param name="prefab">Prefak of the new Handle</param>
        /// <param name="position">Starting relative position of the new handle</param>
        public void addHandle(int prefab, Vector2 position)
        {
            // The handle is created at the owner's position plus the offset.
            EditorHandle e = screen.addEntity<EditorHandle>(prefab, hashandles.position + position);
            e.setHandleOwner(hashandles);
            // Indices start at 1, in the order handles were added: the first handle is 1.
            e.setIndex(handles.Count + 1);
            handles.Add(e);
        }

        /// <summary>
        /// Get the position of the specified handle
        /// </summary>
        /// <param name="index">Index of the Handle</param>
        /// <returns>Position of the handle</returns>
        public Vector2 getHandlePosition(int index)
        {
            // The index starts at 1. An index of 0 or past the count throws.
            return handles[index - 1].position;
        }

        /// <summary>
        /// Move the handle
        /// </summary>
        /// <param name="index">Index of the Handle to be moved</param>
        /// <param name="point">New position of the handle</param>
        public void setHandlePosition(int index, Vector2 point)
        {
            // No callback fires, so the owner can move its own handles from inside handleCallback.
            handles[index - 1].setPositionNoCallback(point);
        }

        /// <summary>
        /// Set the position of all the handles while preserving their offset from the owner
        /// </summary>
        /// <param name="point">New position of the Entity</param>
        public override void setPosition(Vector2 point)
        {
            foreach (EditorHandle e in handles)
            {
                // This must run before the owner's position changes, because the shift is new
                // minus current owner position. For example, an owner moving from (0,0) to (10,5)
                // shifts every handle by (10,5).
                e.setPositionNoCallback(e.position + (point - hashandles.position));
            }
        }

        /// <summary>
        /// Rotate all the handles around the owner
        /// </summary>
        /// <param name="rotation">New rotation of the Entity</param>
        public override void setRotation(float rotation)
        {
            foreach (EditorHandle e in handles)
            {
                // This also must run before the owner's rotation changes. Each handle turns about
                // the owner by the difference between the new and current rotation.
                e.setPositionNoCallback(hashandles.position + Helper.rotate(e.position - hashandles.position, rotation - hashandles.rotation));
                e.rotation = e.rotation + (rotation - hashandles.rotation);
            }
        }

        /// <summary>
        /// Update the Ec
        /// </summary>
        /// <param name="ms">Time since the last update in milliseconds</param>
        public override void update(long ms)
        {

        }

        /// <summary>
        /// Save the Ec
        /// </summary>
        /// <returns>Save data</returns>
        public Vector2[] save()
        {
            // Positions are saved in handle order, so load restores them to the same indices.
            List<Vector2> l = new List<Vector2>();
            foreach (EditorHandle e in handles)
            {
                l.Add(e.position);
            }
            return l.ToArray();
        }
    }
}
