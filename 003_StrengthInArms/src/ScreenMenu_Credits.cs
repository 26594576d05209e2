using RenvoLix;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// Credits screen
    /// </summary>
    public class ScreenMenu_Credits : Screen_Menu
    {
        /// <summary>
        /// Create the ScreenMenu_Credits
        /// </summary>
        public ScreenMenu_Credits()
        {
            // The name is used as a flag for the screen to return to.
            name = "Credits";

            MusicManager.playMusic((int)Music.MUSIC_MENU);

            // These are the credits content and the button that sends "Main Menu".
            addEntity<Entity>(9460, new Vector2(0, 0));
            addEntity<Entity>(9450, new Vector2(0, 300));
        }

        /// <summary>
        /// Handles messages directed at the menu
        /// </summary>
        /// <param name="flag">name of the message</param>
        /// <param name="arg">extra bit passed with the message</param>
        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                // This builds a fresh Main Menu instead of returning to an earlier one.
                case "Main Menu":
                    Base.loadScreen(new ScreenMenu_MainMenu());
                    break;
                default:
                    base.message(flag, arg);
                    break;
            }
        }
    }
}
