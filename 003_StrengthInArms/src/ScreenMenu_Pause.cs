/*
 * Pause menu shown for a level: it displays the level's image and name under a Paused title, plus
 * menu entries, and maps their messages to screen changes. Cancel and Back both return to the
 * caller with an empty flag. Main Menu loads a new main menu. Return To Overworld hands that flag
 * back to the caller to act on.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Strength_In_Arms
{
    public class ScreenMenu_Pause : Screen_Menu
    {
        ScreenGame_Level subject;

        public ScreenMenu_Pause(ScreenGame_Level subject)
        {
            this.name = "Pause";
            this.subject = subject;

            addEntity<Entity>(9500, new Vector2(0, 0));

            SIAText title = addEntity<SIAText>(9510, new Vector2(0, -150));

            // idimage is a prefab id taken from the paused level, so each level supplies its own
            // picture.
            addEntity<Entity>(subject.idimage, new Vector2(0, -50));

            SIAText name = addEntity<SIAText>(9510, new Vector2(0, 50));
            addEntity<Entity>(9591, new Vector2(-50, 100));
            addEntity<Entity>(9593, new Vector2(60, 100));
            addEntity<Entity>(9596, new Vector2(0, 150));

            title.setText("Paused");
            name.setText(subject.name);
        }

        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Cancel":
                    {
                        Base.returnFrom(this, "", null);
                        break;
                    }
                case "Back":
                    {
                        Base.returnFrom(this, "", null);
                        break;
                    }
                case "Main Menu":
                    {
                        Base.loadScreen(new ScreenMenu_MainMenu());
                        break;
                    }
                case "Return To Overworld":
                    {
                        Base.returnFrom(this, "Return To Overworld", null);
                        break;
                    }
                default :
                    {
                        base.message(flag, arg);
                        break;
                    }
            }
        }

    }
}
