using System;
using System.Linq;

using RenvoLix;
using Microsoft.Xna.Framework.Input;

namespace Strength_In_Arms
{
    /// <summary>
    /// Doors that advance the player between levels
    /// </summary>
    public class Door_Level : Door
    {
        /// <summary>
        /// This is null when the door has no level. The door then falls back to the plain Door
        /// behaviour for locking.
        /// </summary>
        private ScreenState_Level level;

        /// <summary>
        /// Create the Door_Level
        /// </summary>
        /// <param name="screen">Screen the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public Door_Level(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {

        }

        /// <summary>
        /// Initialize the door
        /// </summary>
        /// <param name="level">ScreenState_Level that the door leads to</param>
        public void init(ScreenState_Level level)
        {
            this.level = level;
            // A null level leaves the label and animation untouched.
            if (level != null)
            {
                label.setText(level.name);
                if (isLocked())
                {
                    animation.play("Locked");
                }
            }
        }

        /// <summary>
        /// Load the Entity from an EntityState
        /// </summary>
        /// <param name="state">State to load from</param>
        public override void load(EntityState state)
        {
            base.load(state);
            // Element 0 of extra is the level file name that save writes back. It may be null or
            // empty.
            message = state.extra[0] as string;
            if (message != null && !message.Equals(""))
            {
                level = LevelManager.loadLevelState(message) as ScreenState_Level;
                // If the level can't be loaded, the label is left unset and the door is not shown
                // as locked.
                if (level == null)
                {
                    return;
                }
                label.setText(level.name);
                if (isLocked())
                {
                    animation.play("Locked");
                }
            }
        }



        /// <summary>
        /// Returns true if the door is locked for the current player
        /// </summary>
        public override bool isLocked()
        {
            if (level == null)
            {
                return base.isLocked();
            }
            else
            {
                // The door is locked when the profile's progress in the level's world is below the
                // level's number. For example, progress 2 locks a door to level 3.
                return base.isLocked() || ProfileManager.primaryprofile.getWorldLevel(level.world) < level.level;
            }
        }

        /// <summary>
        /// Enter the door
        /// </summary>
        public override void activate()
        {
            // This passes the level to the screen, which handles "Load Level".
            screen.message("Load Level", level);
        }

        /// <summary>
        /// Save the Entity to an EntityState
        /// </summary>
        /// <returns>EntityState describing the current state of the Entity</returns>
        public override EntityState save()
        {
            return new EntityState(id, position, new object[] { message });
        }
    }
}
