/*
 * Defeat menu that plays the defeat music, places a fixed set of prefabs and two text entities
 * showing a title and a prompt. It answers "Return To Overworld" by returning from this screen
 * with that flag.
 */
using RenvoLix;
using Microsoft.Xna.Framework;


namespace Strength_In_Arms
{
    public class ScreenMenu_Defeat : Screen_Menu
    {
        public ScreenMenu_Defeat(Screen subject)
            : base()
        {
            this.name = "Defeat";
			MusicManager.playMusic((int)Music.Level_Defeat);

            base.addEntity<Entity>(9500, new Vector2(0f, 0f));
            SIAText text = base.addEntity<SIAText>(9510, new Vector2(0f, -150f));
            base.addEntity<Entity>(9702, new Vector2(0f, -50f));
            SIAText desc = base.addEntity<SIAText>(9510, new Vector2(0f, 50f));
            base.addEntity<Entity>(9596, new Vector2(0f, 150f));
            text.setText("Defeat");
            desc.setText("Regroup and try again");

        }


        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Return To Overworld":
                    Base.returnFrom(this, "Return To Overworld");
                    break;
                // Every other flag is handled by Screen_Menu.
                default:
                    base.message(flag, arg);
                    break;
            }
        }
    }
}
