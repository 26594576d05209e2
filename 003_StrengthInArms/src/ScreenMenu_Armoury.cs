/*
 * A menu screen named "Armoury" that places prefab 9800 at the origin when it is built.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

    public class ScreenMenu_Armoury : Screen_Menu
    {
        public ScreenMenu_Armoury()
        {
            name = "Armoury";
            
            addEntity(9800, new Vector2(0, 0));
        }
    }
}
