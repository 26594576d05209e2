using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// Screen for choosing to play a custom level or jump into the editor
    /// </summary>
    public class ScreenMenu_LevelDetailEdit : Screen_Menu
    {
        ScreenState_Level level;

        /// <summary>
        /// Create a new screen
        /// </summary>
        /// <param name="level">Level to be detailed</param>
        public ScreenMenu_LevelDetailEdit(ScreenState_Level level)
        {
            // The level must not be null. Its image id, name and author are read below.
            name = "DetailLevelEdit";
            this.level = level;

            addEntity<Entity>(9500, new Vector2(0, 0));
            SIAText tbtitle = addEntity<SIAText>(9510, new Vector2(0, -150));
            // The preview image is a prefab id stored on the level.
            addEntity<Entity>(level.idimage, new Vector2(0, -50));
            SIAText tbauthor = addEntity<SIAText>(9510, new Vector2(0, 50));
            // These are the action buttons. They send the flags handled in message.
            addEntity<Entity>(9592, new Vector2(-100, 150));
            addEntity<Entity>(9598, new Vector2(0, 150));
            addEntity<Entity>(9593, new Vector2(100, 150));

            tbtitle.setText(level.name);
            tbauthor.setText("Author: " + level.author);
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
                case "Play":
                    // Both actions use the "Custom Load" path. The last argument selects the
                    // editor (true) or plain play (false).
                    Base.loadScreen(LevelManager.loadFromState(level, "Custom Load", false) as ScreenPhysic_Game);
                    break;
                case "Edit":
                    Base.loadScreen(LevelManager.loadFromState(level, "Custom Load", true) as ScreenPhysic_Game);
                    break;
                // Cancel and Back behave the same way. Both return to the screen that pushed this
                // one.
                case "Cancel":
                    Base.returnFrom(this);
                    break;
                case "Back":
                    Base.returnFrom(this);
                    break;
                default:
                    base.message(flag, arg);
                    break;
            }
        }
    }
}
