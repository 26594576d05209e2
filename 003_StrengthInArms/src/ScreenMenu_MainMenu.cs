using RenvoLix;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Strength_In_Arms
{
    /// <summary>
    /// Screen for managing Main Menu
    /// </summary>
    public class ScreenMenu_MainMenu : Screen_Menu
    {
        /// <summary>
        /// Create the ScreenMenu_MainMenu
        /// </summary>
        public ScreenMenu_MainMenu()
        {
            // The name is used as a flag: the Credits screen returns here on "Main Menu".
            name = "Main Menu";

            // This is the same track as the Credits screen.
            MusicManager.playMusic((int)Music.MUSIC_MENU);

            // These are prefab ids for the menu background and buttons. Each button sends one of
            // the flags handled below.
            addEntity<Entity>(9300, new Vector2(0, 0));
            addEntity<Entity>(9310, new Vector2(0, -140));
            addEntity<Entity>(9312, new Vector2(0, 60));
            addEntity<Entity>(9313, new Vector2(0, 160));
            addEntity<Entity>(9314, new Vector2(0, 260));
        }

        /// <summary>
        /// Handles messages directed at the menu
        /// </summary>
        /// <param name="flag">name of the message</param>
        /// <param name="arg">extra bit passed with the message</param>
        public override void message(string flag, object arg)
        {
            // Unknown flags go to Screen_Menu so its default handling still runs.
            switch (flag)
            {
                case "Play":
                    Base.loadScreen(new ScreenMenu_Profile());
                    break;
                case "Options":
                    Base.loadScreen(new ScreenMenu_Options());
                    break;
                case "Credits":
                    Base.loadScreen(new ScreenMenu_Credits());
                    break;
                // This ends the game rather than changing screen.
                case "Exit":
                    Base.exitGame();
                    break;
                default:
                    base.message(flag, arg);
                    break;
            }
        }
    }
}
