/*
 * A splash screen holding one entity that clears all inputs when it is built. It loads the title
 * screen on the first input it receives or on a Vid message.
 */
using System;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class ScreenMenu_SplashFarseer : Screen_Menu
	{
		public ScreenMenu_SplashFarseer()
			: base()
		{
			spawnid = 0;

			MusicManager.playMusic(-1);

			addEntity<Entity>(9110, Vector2.Zero);

			Base.clearAllInputs();
		}

		public override void sendInput(int index, InputState state)
		{
			// Base handling runs first, so the input still reaches the menu before the screen
			// changes.
			base.sendInput(index, state);

			Base.loadScreen(new ScreenMenu_Title());
		}

		public override void message(String flag, Object arg)
		{
			switch (flag)
			{
				case "Vid":
					Base.loadScreen(new ScreenMenu_Title());
					break;
				
				default:
					base.message(flag, arg);
					break;
			}
		}
	}
}
