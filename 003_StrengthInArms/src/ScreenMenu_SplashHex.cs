/*
 * A splash screen that shows prefab 9100 and moves on to the next splash screen on the first input
 * or when its video reports "Vid".
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

    public class ScreenMenu_SplashHex : Screen_Menu
    {
        public ScreenMenu_SplashHex()
        {
        	spawnid = 0;
        	
        	MusicManager.playMusic(-1);
            addEntity(9100, new Vector2(0, 0));
            
            Base.clearAllInputs();
        }

        /// <summary>
        /// Every call moves on, whatever the user index or input state, after the base has handled
        /// it.
        /// </summary>
        public override void sendInput(int index, InputState state)
        {
            base.sendInput(index, state);
            
            Base.loadScreen(new ScreenMenu_SplashFarseer());
        }
		
		public override void message(string flag, object arg)
		{
			switch(flag)
			{
				case "Vid":
					Base.loadScreen(new ScreenMenu_SplashFarseer());
					return;
			}
			
			base.message(flag, arg);
		}
    }
}
