/*
 * An ending menu with menu music and a background video entity; a Select press from the first
 * user, or the "Vid" message, loads the overworld of the world it was given.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
	//Screen for call to action in menus. User input will affect game flow
	public class ScreenMenu_Ending : Screen_Menu
	{
		int world;
		
		public ScreenMenu_Ending(int world)
		{
			MusicManager.playMusic ((int)Music.MUSIC_MENU);
			
			this.world = world;
			
			addEntity<Entity>((int)Prefab_Index.BACKGROUND_VID, new Vector2(0f, 0f));
		}
		
		//Inherited		
		public override void sendInput (int index, InputState state)
		{
			// The base menu handles the input first, then the Select check can leave for the
			// overworld.
			base.sendInput (index, state);
			if (index == 0)
			{
				if (state.getDigitalState(Input_Digital.Select) == Input_Digital_State.press)
				{
					ScreenGame_World overworld = new ScreenGame_World();
					overworld.load(WorldManager.loadOverworld(this.world));
					
					Base.loadScreen(overworld);
				}
			}
		}
		
		public override void message (string flag, object arg)
		{
			switch(flag)
			{
			case "Vid":
				ScreenGame_World overworld = new ScreenGame_World();
				overworld.load(WorldManager.loadOverworld(this.world));
				
				Base.loadScreen(overworld);
				break;
			default:
				base.message(flag, arg);
				break;
			}
		}
	}
}
