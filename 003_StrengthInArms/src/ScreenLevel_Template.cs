/*
 * A blank starting level: 10000x2000 bounds, a knight spawning at the origin, war music started at
 * once, the profile's name as author or "Unknown", the ambient shader at half strength, and four
 * starter entities.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Collisions;
using RenvoLix;

namespace Strength_In_Arms
{
	public class ScreenLevel_Template : ScreenGame_Level
	{
		public ScreenLevel_Template ()
		{
			baseclass = "Strength_In_Arms.ScreenGame_Level";
			name = "Untitled";
			bounds = new Vector2(10000, 2000);
			mincamera = new Vector2(600, 600);
			maxcamera = new Vector2(5000, 5000);
			spawnpoint = Vector2.Zero;
			music = (int)Music.MUSIC_ECHOES_OF_WAR;
			spawnid = (int)Prefab_Index.PLAYER_KNIGHT;
			MusicManager.playMusic(music);
			if (ProfileManager.primaryprofile == null)
			{
				author = "Unknown";
			}
			else
			{
				author = ProfileManager.primaryprofile.name;
			}
			finalized = false;
			world = 1;
			level = 0;
			difficulty = 1;
			idimage = (int)Background.EMPTY;
			
			iditem = (int)Prefab_Index.EMPTY;
			idshader = (int)Shader.AMBIENT;
			if(!idshader.Equals(""))
			{
				ambientfx = ShaderManager.getEffect(idshader);
			}
			shaderlevel = 0.5f;
			// A boulder hook at the origin and three boxes in a row 100 units along y, at x -100,
			// 0 and 100.
			addEntity<Entity>((int)Prefab_Index.BOULDER_HOOK, new Vector2(0, 0));
			addEntity<Entity>((int)Prefab_Index.BOX_STAT, new Vector2(-100, 100));
			addEntity<Entity>((int)Prefab_Index.BOX_HEALTH, new Vector2(0, 100));
			addEntity<Entity>((int)Prefab_Index.BOX_STRENGTH, new Vector2(100, 100));
		}
	}
}
