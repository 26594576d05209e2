/*
 * A playable level screen that reserves a HUD strip's height out of the game view and shifts the
 * view down by it, forwarding activation, resizing, updates and drawing to the HUD after the
 * game's own. Level ids come from a level screen state. Winning and running out of controllers
 * push result menus, and a confirmed win records completion in the primary profile, saves it, then
 * leaves for the level selection screen in custom mode or for the level's overworld.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenvoLix;

namespace Strength_In_Arms
{
	//Screens in which the user can control things
	public class ScreenGame_Level : ScreenPhysic_Game
	{
		//Level Guid
		public int world, level, difficulty;
		public int idimage;
		
		//HudManager
		public Screen_HUD hudmanager = new Screen_HUD();
		
		public ScreenGame_Level ()
		{
			hudmanager.setFPSTarget(this);
		}
		
		//Inherited
		public override void load (ScreenState state)
		{
			base.load (state);
			
			// Other state types leave world, level, difficulty and image as they were.
			if(state is ScreenState_Level)
			{
				world = (state as ScreenState_Level).world;
				level = (state as ScreenState_Level).level;
				difficulty = (state as ScreenState_Level).difficulty;
				idimage = (state as ScreenState_Level).idimage;
			}
		}
		
		public override void activate ()
		{
			base.activate ();
			hudmanager.activate();
		}
		
		public override void windowResized ()
		{
			hudmanager.windowResized();
			
			base.windowResized ();
		}
		
		public override void userAdded (User user)
		{
			base.userAdded (user);
			
			// The HUD bar is drawn by one camera, given by the first user.
			if(user.id == 0)
			{
				hudmanager.userAdded(user);
			}
		}
		
		public override void userRemoved (User user)
		{
			base.userRemoved (user);
			
			hudmanager.removeHud(user.id);
			
			#region Game Over
			// Defeat follows once no controller slot holds a puppet.
			if(controllersInPlay() <= 0)
			{
				Base.pushScreen(new ScreenMenu_Defeat(this));
			}
			#endregion
		}
		
		private void returnToOverworld()
		{
			if(custommode)
			{
				Base.loadScreen(new ScreenGame_SelectLevel());
			}
			else
			{
				ScreenGame_World overworld = new ScreenGame_World();
				overworld.load(WorldManager.loadOverworld(this.world));
				Base.loadScreen(overworld);
			}
		}
		
		public override void message (string flag, object arg)
		{
			switch(flag)
			{
			#region Game over
			case "Win":
				// In edit mode reaching the win shows no victory menu.
				if(!editmode)
				{
					Base.pushScreen(new ScreenMenu_Victory(this));
				}
				break;
			case "Return To Overworld":
				returnToOverworld();
				break;
			case "WinOK":
				// Completion is recorded and saved before returnToOverworld loads the next screen.
				ProfileManager.primaryprofile.levelCompleted(world, level);
				ProfileManager.savePrimary();
				
				returnToOverworld();
				break;
			#endregion
			default:
				base.message(flag, arg);
				break;
			}
		}
		
		public override Vector2 getScreenWindowSize ()
		{
			// Width is unchanged and height loses the HUD's height: a 1280x720 base with a 90-high
			// HUD leaves 1280x630.
			return new Vector2(base.getScreenWindowSize().X, base.getScreenWindowSize().Y - hudmanager.getScreenWindowSize().Y);
		}
		
		public override Vector2 getScreenWindowPosition ()
		{
			// The offset is base size minus reduced size, which is (0, HUD height), so the view
			// starts just below the HUD.
			return base.getScreenWindowPosition() + (base.getScreenWindowSize() - getScreenWindowSize());
		}
		
		public override void sendInput(int index, InputState state)
		{
			// Only the first user can open a pause menu; the input still reaches the base
			// afterwards.
			if(index == 0)
			{
				if(state.getDigitalState(Input_Digital.Start) == Input_Digital_State.press)
				{
					if(editmode)
					{
						Base.pushScreen(new ScreenMenu_PauseEditor(this));
					}
					else
					{
						Base.pushScreen(new ScreenMenu_Pause(this));
					}
				}
			}
			
			base.sendInput (index, state);
		}
		
		public override void update (long ms)
		{
			base.update (ms);
			
			hudmanager.update(ms);
		}
		
		public override void draw (SpriteBatch s)
		{
			base.draw (s);
			
			hudmanager.draw(s);
		}
		
		public override void drawSelf (SpriteBatch s)
		{
			base.drawSelf (s);
			hudmanager.drawSelf(s);
		}
		
		public override ScreenState toScreenState ()
		{
			return new ScreenState_Level(this, entities.save());
		}
		
		//Inherited
		public override void possess (Ec_Controlled puppet, User user)
		{
			base.possess (puppet, user);
			
			// A puppet entity that isn't DrawsHUD gives addHud null, which shows the placeholder
			// HUD.
			hudmanager.addHud(user.id, puppet.getEntity() as DrawsHUD);
		}
		
		public override void removePuppet (Ec_Controlled puppet)
		{
			// The placeholder goes in first because the base may respawn and possess a new puppet,
			// whose possess call replaces it with the new HUD; done afterwards, it would wipe the
			// respawned one.
			hudmanager.addHud(puppet.user.id, null);
			
			base.removePuppet (puppet);
			
			// After a respawn the controller slot is filled again, so defeat only follows when no
			// lives are left, and only for a killed puppet: one deleted with its closing screen
			// did not die.
			if(puppet.getEntity().isKilled() && controllersInPlay() <= 0)
			{
				Base.pushScreen(new ScreenMenu_Defeat(this));
			}
		}
		
		/// <summary>
		/// Users without a puppet hold a null slot, so only slots with a puppet are counted.
		/// </summary>
		public int controllersInPlay()
		{
			int ret = 0;
			for(int i = 0; i < controllers.Count; i++)
			{
				if(controllers[i] != null)
				{
					ret++;
				}
			}
			
			return ret;
		}
	}
}
