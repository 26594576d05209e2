using System;

using RenvoLix;

namespace Strength_In_Arms
{
    /// <summary>
    /// Sven Cursor SIA Version
    /// </summary>
    public class SIACursor : Cursor
    {
        /// <summary>
        /// Create the SIACursor
        /// </summary>
        /// <param name="screen">Screen the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public SIACursor(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {

        }

    }
}
