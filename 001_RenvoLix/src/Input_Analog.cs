using Microsoft.Xna.Framework;

//The stoc framework
namespace RenvoLix
{
    /* InputID Database*/

    /* Analog inputs Sticks or Wheel */
    public enum Input_Analog
    {
        /// <summary>
        /// Each stick is split into separate X and Y axes.
        /// </summary>
        PrimaryX, PrimaryY, SecondaryX, SecondaryY
    };
}
