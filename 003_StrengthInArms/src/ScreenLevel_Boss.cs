/*
 * Boss level screen. On activation it calls playMusic with -1, and the level music starts only on
 * an "Awake" message. "WinOK" records the level as completed, saves the primary profile and loads
 * the ending screen. Other messages go to the base level.
 */
using RenvoLix;
using Pheremone_Engine;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
	public class ScreenLevel_Boss : ScreenGame_Level
	{
		public ScreenLevel_Boss() : base() { }
		public override void activate()
		{
			base.activate();

			MusicManager.playMusic(-1);
		}

		public override void message(string flag, object arg)
		{

			switch (flag)
			{
				case "Awake":
					MusicManager.playMusic(music);
					break;
				case "WinOK":
					ProfileManager.primaryprofile.levelCompleted(world, level);
					ProfileManager.savePrimary();
					Base.loadScreen(new ScreenMenu_Ending(world));
					break;
				default:
					base.message(flag, arg);
					break;
			}
		}
	}
}
