/*
 * A small screen holding one HUD entity per user slot in a row, with separators between them and a
 * backdrop behind. addHud fills or replaces a slot and removeHud drops one, both re-laying the
 * 100-high row, which is at least a minimum width and grows to fit the HUDs; the level screen
 * reads its size to carve room out of its view.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
	//Screen to handle the heads up display
	public class Screen_HUD : Screen
	{
		const int IDNONHUD = (int)Prefab_Index.HUD_NON;
		const int IDSEPARATOR = (int)Prefab_Index.HUD_SEPARATOR;
		const float HEIGHT = 100;
		
		float width;
		
		Backdrop bg;
		List<Entity_HUD> huds;
		List<Separator> separators;
		
		public void setFPSTarget(ScreenPhysic_Game fpstarget)
		{}
		
		public Screen_HUD ()
		{
			// No spawn: the HUD's one user only gives it a camera.
			spawnid = 0;
			width = getMinWidth();
			bounds = new Vector2(width, HEIGHT);
			mincamera = new Vector2(width, HEIGHT);
			maxcamera = new Vector2(width, HEIGHT);
			huds = new List<Entity_HUD>();
			separators = new List<Separator>();
			bg = addEntity<Backdrop>((int)Prefab_Index.HUD_BG, Vector2.Zero);
		}
		
		/// <summary>
		/// An existing HUD at the index is killed first and a null owner gets the placeholder
		/// prefab. Each HUD is scaled uniformly to 100 high: 200x50 becomes 400x100.
		/// </summary>
		public void addHud(int index, DrawsHUD hudowner)
		{
			if(index < huds.Count)
			{
				if(huds[index] != null)
				{
					huds[index].kill();
					huds[index] = null;
				}
			}
			
			int idhud = IDNONHUD;
			if(hudowner != null)
			{
				idhud = hudowner.getHUDPrefab();	
			}
			Entity_HUD hud = addEntity<Entity_HUD>(idhud, Vector2.Zero);
			if(hud != null)
			{
				if(hudowner != null)
				{
					hudowner.returnHUD(hud);
				}
				
				hud.size *= HEIGHT / hud.size.Y;
			}
			
			if(index < huds.Count)
			{
				huds[index] = hud;
			}
			else
			{
				huds.Add(hud);
				
				// A new slot adds a separator only while there are fewer than one per gap, so n
				// HUDs get n-1 separators.
				if(separators.Count < huds.Count - 1)
				{
					Separator sep = addEntity<Separator>(IDSEPARATOR, Vector2.Zero);
					sep.size *= HEIGHT / sep.size.Y;
					separators.Add(sep);
				}
			}
			repositionHuds();
		}
		
		public void removeHud(int index)
		{
			if(huds[index] != null)
			{
				huds[index].kill();
			}
			huds.RemoveAt(index);
			// A separator leaves with the slot: the one at the same index, or the last one when
			// the index is past the end.
			if(separators.Count >= huds.Count && separators.Count > 0)
			{
				if(index < separators.Count)
				{
					separators[index].kill();
					separators.RemoveAt(index);
				}
				else
				{
					separators[separators.Count - 1].kill();
					separators.RemoveAt(separators.Count - 1);
				}
			}
			
			repositionHuds();
		}
		
		private float getMinWidth()
		{
			// Eight times the width a 100-high strip has at the window's aspect: a 1280x720 window
			// gives 1280*100*8/720, about 1422.
			return Base.getWindowSize().X * HEIGHT * 8 / Base.getWindowSize().Y;
		}
		
		private void repositionHuds()
		{
			// Width sums each HUD and the separator after it, then is raised to the minimum.
			width = 0;
			for(int i = 0; i < huds.Count; i++)
			{
				if(huds[i] != null)
				{
					width += huds[i].size.X;
					if(i < separators.Count)
					{
						width += separators[i].size.X;
					}
				}
			}
			//if the width required for the huds is less than minimum, reset width to minimum
			width = Math.Max(width, getMinWidth());
			// Layout starts at the left edge -width/2; a HUD's position is offset by half its size
			// and a separator sits at the running x and top edge, so spare width is left on the
			// right.
			float posx = -width / 2;
			for(int i = 0; i < huds.Count; i++)
			{
				if(huds[i] != null)
				{
					huds[i].position = new Vector2(posx, -HEIGHT / 2) + huds[i].size / 2;
					posx += huds[i].size.X;
				}
				if(i < separators.Count)
				{
					separators[i].position = new Vector2(posx, -HEIGHT / 2);
					posx += separators[i].size.X;
				}
			}
			
			// Bounds, camera limits and backdrop all follow the new width.
			bounds.X = width;
			mincamera.X = width;
			maxcamera.X = width;
			bg.size = new Vector2(width, HEIGHT);
		}
		
		//Inherited
		public override void windowResized()
		{
			repositionHuds();
			base.windowResized();
		}
		
		public override Vector2 getScreenWindowSize()
		{
			// Width is raised to the current minimum first, since the window may have changed
			// since the last layout.
			width = Math.Max(width, getMinWidth());
			return new Vector2(width, HEIGHT) * Helper.scaleToFit(new Vector2(width, HEIGHT), Base.getWindowSize());
		}
	}
}
