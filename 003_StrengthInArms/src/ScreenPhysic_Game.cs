/*
 * The playable physics screen: it spawns each joining user at the latest checkpoint with a
 * tracking camera, respawns dead players while lives remain, and keeps the grabbables and lights
 * that entities register. Updates run the AI hive and then the simulation, both with time scaled
 * by timeflow. Drawing renders, per camera, a distance map, a light map from the registered lights
 * and the visuals, then composites each camera through the ambient shader fed its light map.
 * Loading a game state restores author, item, shader and music.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using RenvoLix;
using Pheremone_Engine;

namespace Strength_In_Arms
{
	//Physic Screens that is meant to be played by the user
	public class ScreenPhysic_Game : Screen_Physic
	{
		/// <summary>
		/// Multiplies frame time for AI and simulation: 0.5 turns a 16 ms frame into 8.
		/// </summary>
		public float timeflow = 1;
		public bool custommode = false;
		public bool editmode = false;
		/// <summary>
		/// Milliseconds of the distance and light map passes; with several cameras they hold the
		/// last camera's figures.
		/// </summary>
		public double drawdistancetime, drawlighttime;
		public string author;
		public bool finalized;
		
		public int iditem;
		public int idshader;
		public float shaderlevel;
		public int music;
		
		protected Checkpoint checkpoint;
		
		public AILord hive;
		
		protected Effect ambientfx;
		protected List<Visual> lights;
		private BufferedList<IEcGrabbable> grabbables;
		
		public ScreenPhysic_Game()
		{
			hive = new AILord(this);
			grabbables = new BufferedList<IEcGrabbable>();
			lights = new List<Visual>();
		}
		
		public override void load (ScreenState state)
		{
			base.load (state);
			
			if(state is ScreenState_Game)
			{
				author = (state as ScreenState_Game).author;
				finalized = (state as ScreenState_Game).finalized;
				
				iditem = (state as ScreenState_Game).iditem;
				idshader = (state as ScreenState_Game).ideffect;
				shaderlevel = (state as ScreenState_Game).shaderlevel;
				
				// An id of -1 means no ambient effect, and music 0 means none is started.
				if(!idshader.Equals(-1))
				{
					ambientfx = ShaderManager.getEffect(idshader);
				}
				
				music = (state as ScreenState_Game).idmusic;
				if(music != 0)
				{
					MusicManager.playMusic (music);
				}
			}
		}
		
		public override void activate ()
		{
			if (music != 0)
			{
				MusicManager.playMusic (music);
			}
			base.activate ();
		}
		
		public void setSecondaryItem(int iditem)
		{
			this.iditem = iditem;
			// The item is stored for later spawns and given to every player on the screen now.
			List<Player> players = getAll<Player>(new List<Player>());
			
			foreach(Player player in players)
			{
				player.giveItem(iditem);
			}
		}
		
		//Inherited
		public override void userAdded (User user)
		{
			// With an EMPTY spawn prefab, or a spawn that can't be controlled, the user gets a null
			// controller slot but still gets a camera.
			if (spawnid == (int)Prefab_Index.EMPTY)
			{
				controllers.Add(null);
			}
			else
			{
				// The spawn goes to the checkpoint or, without one, the spawn point; only an
				// IEcControlled spawn gets possessed.
				Entity spawnee = addEntity<Entity>(spawnid, getCheckpointPosition());
				if(spawnee is IEcControlled)
				{
					possess((spawnee as IEcControlled).getControl(), user);
				}
				else
				{
					controllers.Add(null);
				}
			}
			// Camera size comes from getScreenWindowSize, which the level screen overrides to
			// subtract its HUD.
			CameraTracking_Game tracker = new CameraTracking_Game(this, (int)getScreenWindowSize().X, (int)getScreenWindowSize().Y, cameramanager);
			tracker.init(user.id);
			cameramanager.add(user.id, tracker);
		}
		
		public override void removePuppet (Ec_Controlled puppet)
		{
			//Prepare to respawn
			float lives = 0f;
			Entity entity = puppet.getEntity();
			if(entity is Player)
			{
				lives = (entity as Player).lives;
			}
			if(entity is PlayerCorpse)	//NOTE: This is a little kludgey. It checks for a corpse (which is spawned when you are dead)
			{
				lives = (entity as PlayerCorpse).lives;
			}
			
			// Edit mode respawns even with no lives left. The new spawn gets one fewer life: a
			// player with 3 gives a spawn with 2.
			if(lives > 0 || editmode)
			{
				//Respawn at last checkpoint
				lives--;
				PlayerSpawn spawn = addEntity<PlayerSpawn>(spawnid, getCheckpointPosition());
				spawn.lives = lives;
			
				possess(spawn.getControl(), puppet.user);
			}
			else
			{
				// With no lives left the base removes the puppet and no respawn follows.
				base.removePuppet(puppet);
			}
		}
		
		public void addGrabbable(IEcGrabbable grabbable)
		{
			grabbables.add(grabbable);
		}
		
		public void removeGrabbable(IEcGrabbable grabbable)
		{
			grabbables.remove(grabbable);
		}
		
		public void addLight(Visual light)
		{
			lights.Add(light);
		}
		
		public void removeLight(Visual light)
		{
			lights.Remove(light);
		}
		
		public override void message (string flag, object arg)
		{
			switch(flag)
			{
			case "Custom Load":
				custommode = true;
				// arg must be a bool; it sets edit mode, while any custom load sets custom mode.
				editmode = (bool)arg;
				break;
			default:
				base.message(flag, arg);
				break;
			}
		}
		
		public Vector2 getCheckpointPosition()
		{
			if(checkpoint == null)
			{
				return spawnpoint;
			}
			else
			{
				return checkpoint.position;
			}
		}
		
		public void setCheckpoint(Checkpoint checkpoint)
		{
			// Setting the current checkpoint again does nothing; otherwise the old one is
			// deactivated before the new one is activated.
			if(this.checkpoint != checkpoint)
			{
				if(this.checkpoint != null)
				{
					this.checkpoint.deactivate();
				}
				this.checkpoint = checkpoint;
				checkpoint.activate();
			}
		}
		
		public Grab getGrab(Vector2 player, Vector2 aim, float maxdist, List<object> not)
		{
			Grab ret = new Grab();
			float mindist = float.MaxValue;
			
			// The aim is clamped to maxdist: player (0,0), aim (300,0) and maxdist 200 give a ray
			// end of (200,0).
			Vector2 ray = player + Vector2.Normalize(aim) * Math.Min(aim.Length(), maxdist);
			
			foreach(IEcGrabbable grabbable in grabbables)
			{
				if(grabbable.canGrab() && !not.Contains(grabbable))
				{
					Vector2 point = grabbable.getGrabPos(player, ray, maxdist);
					// A candidate must lie within maxdist of the player; among those the grab
					// point nearest the ray end wins, ties going to the later one. With none, the
					// Grab is returned as constructed.
					if(Vector2.Distance(player, point) <= maxdist && Vector2.Distance(ray, point) <= mindist)
					{
						ret.entity = grabbable;
						ret.position = point;
						mindist = Vector2.Distance(ray, point);
					}
				}
			}
			
			return ret;
		}
		
		public override void update (long ms)
		{
			// The AI runs before the simulation and entities, both on the scaled time.
			hive.update((long)(ms * timeflow));
			base.update((long)(ms * timeflow));
		}
		
		public override void draw(SpriteBatch s)
		{
			Stopwatch timer = Stopwatch.StartNew();
			foreach(Camera camera in cameramanager)
			{
				if(camera != null)
				{
					CameraTracking_Game tracker = camera as CameraTracking_Game;
					
					Stopwatch distancetimer = Stopwatch.StartNew();
					tracker.drawDistanceMap(s, visuals);
					distancetimer.Stop();
					drawdistancetime = distancetimer.Elapsed.TotalMilliseconds;
					
					Stopwatch lighttimer = Stopwatch.StartNew();
					tracker.drawLightMap(s, lights);
					lighttimer.Stop();
					drawlighttime = lighttimer.Elapsed.TotalMilliseconds;
					
					tracker.draw(s, visuals);
				}
			}
			timer.Stop();
			// drawtime covers every camera together.
			drawtime = timer.Elapsed.TotalMilliseconds;
		}
		
		public override void drawSelf (SpriteBatch s)
		{
			foreach(Camera camera in cameramanager)
			{
				CameraTracking_Game tracker = camera as CameraTracking_Game;
				if(tracker != null)
				{
					s.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, ambientfx);
					
					// The light map goes to texture slot 1 and the "lightmap" parameter, and
					// shaderlevel feeds "value".
					s.GraphicsDevice.Textures[1] = tracker.getLightMap();
					// Without an ambient effect the tracker is drawn as it is.
					if(ambientfx != null)
					{
						ambientfx.Parameters["value"].SetValue(shaderlevel);
						ambientfx.Parameters["lightmap"].SetValue(tracker.getLightMap());
						// Each pass of the current technique draws the tracker once.
						foreach(EffectPass pass in ambientfx.CurrentTechnique.Passes)
						{
							pass.Apply();
							tracker.drawSelf(s);
						}
					}
					else
					{
						tracker.drawSelf(s);
					}
					
					s.End();
				}
			}
		}
		
		public override ScreenState toScreenState()
		{
			return new ScreenState_Game(this, entities.save());
		}
	}
}
