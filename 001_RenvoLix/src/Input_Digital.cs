using Microsoft.Xna.Framework;

//The stoc framework
namespace RenvoLix
{
    /* Digital Input - 14 Buttons + D-Pad = 18 unique digital inputs */
    /* These are common ids, but nothing is strictly bound. */
    public enum Input_Digital
    {
        Primary,
        Secondary,
        Up,
        Down,
        Left,
        Right,
        D_Up,
        D_Down,
        D_Left,
        D_Right,
        Start,
        Select,
        Jump,
        Duck,
        Act1,
        Act2,
        Mod1,
        Mod2
    };

    /* Button Status */
    public enum Input_Digital_State
    {
        /// <summary>
        /// Held states are positive and the others are zero or below, so a greater-than-zero test
        /// reads as held.
        /// </summary>
        release = -1, up = 0, down = 1, press = 2
    };
}
