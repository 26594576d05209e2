using System;

using RenvoLix;

namespace Strength_In_Arms
{
    /// <summary>
    /// Harmless item that slows down the screen
    /// </summary>
    class Hourglass : Entity_Item
    {
        /// <summary>
        /// Create the Hourglass
        /// </summary>
        /// <param name="screen">ScreenPhysic_Game the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public Hourglass(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab) 
        {

        }

        /// <summary>
        /// Calls the owner to activate it
        /// </summary>
        /// <param name="type">Type of input: Pressed - toggles on, Released - toggles off</param>
        public override void activate(Input_Digital_State type)
        {
            // Holding slows the game to 0.2 of normal speed, and releasing restores 1. Any other
            // input state leaves the speed as it is.
            if (type == Input_Digital_State.press)
            {
                ((ScreenPhysic_Game)screen).timeflow = 0.2f;
            }
            else if (type == Input_Digital_State.release)
            {
                ((ScreenPhysic_Game)screen).timeflow = 1;
            }
            // The base item handling still runs for every state.
            base.activate(type);
        }
    }
}
