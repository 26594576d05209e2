/*
 * Menu that builds a profile-creation form from fixed prefab ids, with a name box preset to a
 * default. "Play" creates a profile from the typed name, makes it primary, attaches it to the
 * first controller's user and pushes the tutorial question screen. "Cancel" and "Back" both return
 * from this screen.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
	public class ScreenMenu_ProfileCreate : Screen_Menu
	{
		InputBox ibname;

		public ScreenMenu_ProfileCreate()
		{
			name = "Create Profile";

			addEntity<Entity>(9500, new Vector2(0, 0));

			SIAText label = addEntity<SIAText>(9510, new Vector2(0, -150));
			addEntity<Entity>(9710, new Vector2(0, -50));
			SIAText lname = addEntity<SIAText>(9511, new Vector2(-50, 50));
			ibname = addEntity<SIAInputBox>(9520, new Vector2(50, 50));
			addEntity<Entity>(9592, new Vector2(-50, 150));
			addEntity<Entity>(9593, new Vector2(50, 150));

			label.setText("Ye Olde Hero Signup Sheet");
			ibname.setText("SIR ALDRIC");
			lname.setText("Name: ");
		}

		public override void message(string flag, object arg)
		{
			switch (flag)
			{
				case "Play":
					SIAProfile profile = ProfileManager.create(ibname.getText());
					ProfileManager.setPrimary(profile);
					controllers[0].user.userdata = profile;
					Base.pushScreen(new ScreenMenu_ProfileQTutorial());
					break;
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
