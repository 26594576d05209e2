using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
	//Menu screen where menu action is performed. Typically derived to create a specific menu
	public class Screen_Menu : Screen
	{
		public Screen_Menu ()
		{
			baseclass = "";
			name = "";
			bounds = new Vector2(1600, 900);
			mincamera = new Vector2(1200, 900);
			maxcamera = new Vector2(1600, 900);
			spawnpoint = Vector2.Zero;
			spawnid = 10;
		}
		
		// Inherited
		public override void userAdded(User user)
		{
			// Only the first user gets a real controller and camera; others get null placeholders
			// so that controller and camera slots stay indexed by user id.
			if(user.id == 0)
			{
				base.userAdded(user);
			}
			else
			{
				controllers.Add(null);
				cameramanager.add(user.id, null);
			}
		}
		
		/// <summary>
		/// Menus accept input from the first user only.
		/// </summary>
		public override bool allowNewUser(User user)
		{
			if(user.id == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
