using System;
using RenvoLix;

namespace Strength_In_Arms
{
	/// <summary>
	/// Contains data for a level, this is serializable
	/// </summary>
	[Serializable]
	public class ScreenState_Game : ScreenState
	{
		public string author;
		public bool finalized;
		public int iditem;
		public int ideffect;
		public float shaderlevel;
		public int idmusic;

		/// <summary>
		/// Empty constructor creates empty states
		/// </summary>
		public ScreenState_Game()
		{
			// These are the defaults when a state is created empty, for example by
			// deserialization.
			author = "Unknown";
			finalized = false;
			iditem = 0;
			ideffect = 0;
			shaderlevel = 0f;
			idmusic = 0;
		}

		/// <summary>
		/// Saves the current level state 
		/// </summary>
		public ScreenState_Game(ScreenPhysic_Game screen, BufferedList<Entity> entities)
			: base(screen, entities)
		{
			author = screen.author;
			finalized = screen.finalized;
			iditem = screen.iditem;

			// The field is named ideffect, but it stores the screen's idshader.
			ideffect = screen.idshader;
			shaderlevel = screen.shaderlevel;

			idmusic = screen.music;
		}
	}

	[Serializable]
	public class ScreenState_Level : ScreenState_Game
	{
		public int world;
		public int level;
		public int difficulty;
		public int idimage;

		/// <summary>
		/// The image id used when a level has not chosen its own.
		/// </summary>
		const int IDDEFAULTIMG = (int)Background.EMPTY;

		/// <summary>
		/// Empty constructor creates empty states
		/// </summary>
		public ScreenState_Level()
		{
			world = 0;
			level = 0;
			// Difficulty starts at 1 rather than 0.
			difficulty = 1;
			idimage = IDDEFAULTIMG;
		}

		/// <summary>
		/// Saves the current level state 
		/// </summary>
		public ScreenState_Level(ScreenGame_Level screen, BufferedList<Entity> entities)
			: base(screen, entities)
		{
			world = screen.world;
			level = screen.level;
			difficulty = screen.difficulty;

			idimage = screen.idimage;
		}
	}
}
