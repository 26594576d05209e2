/*
 * A possessable spawn marker that plays its Spawn animation once. The animation callback then adds
 * a Player at the screen's checkpoint, copies the lives and gives that player its control. owned
 * records the user id, which picks the player prefab.
 */
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class PlayerSpawn : Entity, IEcAnimation, IEcControlled
	{
		/// <summary>
		/// The player prefab id is this prefix followed by playerid modulo 4, so user 5 gives
		/// "06011", parsed as 6011.
		/// </summary>
		private const string IDPLAYERBASE = "0601";
		private const int PLAYERTYPES = 4;

		#region Components

			private Ec_Animation animation;
			private Ec_Controlled controlled;
			private Ec_Light light;
			private Ec_Visual visual;

		#endregion

		private int playerid;
		public float lives = 3;

		public PlayerSpawn(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			// Lives are finite only in a level screen outside edit mode; everywhere else they are
			// infinite.
			if(screen is ScreenGame_Level && !screen.editmode)
			{
				lives = 3;
			}
			else
			{
				lives = float.PositiveInfinity;
			}

			animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, this));
			controlled = addComponent<Ec_Controlled>(new Ec_Controlled(screen, prefab, this));
			light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
			animation.playSingle("Spawn");
			light.syncAnimation(animation);
			visual.syncAnimation(animation);
		}

		public void animationCallback(string id, float frame)
		{
			switch (id)
			{
				case "Spawn":
					// The cast assumes the screen is a ScreenPhysic_Game, which the constructor
					// already requires.
					Player player = screen.addEntity<Player>(int.Parse(IDPLAYERBASE + playerid % PLAYERTYPES), ((ScreenPhysic_Game)screen).getCheckpointPosition());
					player.lives = lives;
					controlled.bestow(player.controlled);
					break;
			}
		}

		public Ec_Controlled getControl()
		{
			return controlled;
		}

		public void owned(User user)
		{
			playerid = user.id;
		}

		public void disowned()
		{
			kill();
		}

		/// <summary>
		/// Returns a new blank state, so no input passes through the spawn.
		/// </summary>
		public InputState syphonInput(ref InputState input)
		{
			return new InputState();
		}
	}
}
