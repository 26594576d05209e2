/*
 * Overworld pause menu showing "Paused" and the primary profile's name. "Cancel" and "Back" both
 * return from this screen, "Main Menu" loads a new main menu screen, and any other flag goes to
 * Screen_Menu.
 */
using RenvoLix;
using Microsoft.Xna.Framework;


namespace Strength_In_Arms
{
    public class ScreenMenu_PauseOverworld : Screen_Menu
    {
        public ScreenMenu_PauseOverworld()
            : base()
        {
            this.name = "PauseOverworld";
			// Read once at construction; the shown name does not follow later profile changes.
			SIAProfile profile = ProfileManager.primaryprofile;

            base.addEntity<Entity>(9500, new Vector2(0f, 0f));
            SIAText text = base.addEntity<SIAText>(9510, new Vector2(0f, -150f));
            base.addEntity<Entity>(9710, new Vector2(0f, -50f));
            SIAText name = base.addEntity<SIAText>(9510, new Vector2(0f, 50f));

            base.addEntity<Entity>(9591, new Vector2(-50f, 150f));
            base.addEntity<Entity>(9593, new Vector2(60f, 150f));

            text.setText("Paused");
            // Set after all entities are added, once both text entities exist.
            name.setText(profile.name);
        }

        public override void message(string flag, object arg)
        {
            switch(flag)
            {
                case "Cancel":
                    Base.returnFrom(this);
                    break;
                case "Back":
                    Base.returnFrom(this);
                    break;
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
