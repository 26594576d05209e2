/*
 * The victory menu shown when the game is completed. It starts music track 2, places its entities
 * from prefab ids, and titles itself "Victory!". On "Return To Overworld" it returns "WinOK" to
 * the screen that opened it; other messages go to the base menu.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// The victory screen given for completing the game
    /// </summary>
    public class ScreenMenu_Victory: Screen_Menu
    {
        private ScreenGame_Level subject;

        public ScreenMenu_Victory(ScreenGame_Level subject)
        {
            this.subject = subject;
            name = "Victory";
            MusicManager.playMusic(2);
            addEntity<Entity>(9500, Vector2.Zero);
            SIAText title = addEntity<SIAText>(9510, new Vector2(0, -150));
            addEntity<Entity>(9701, new Vector2(0, -50));
            // The second text entity uses the same prefab as the title and is set empty.
            SIAText text = addEntity<SIAText>(9510, new Vector2(0, 50));
            addEntity<Entity>(9596, new Vector2(0, 150));

            title.setText("Victory!");
            text.setText("");
        }

        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Return To Overworld":
                    //end the level
                    Base.returnFrom(this, "WinOK", null);
                    break;
                default:
                    // Flags not handled here fall through to the standard menu handling.
                    base.message(flag, arg);
                    break;
            }
        }
    }
}
