/*
 * A menu screen for one level, showing its name, image and difficulty, plus a completion seal if
 * the primary profile has finished it. The image id comes from the level state; every other entity
 * id is fixed. Play loads the level from that state, Cancel and Back return from this screen, and
 * any other message goes to the base menu.
 */
using System;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class ScreenMenu_LevelDetail : Screen_Menu
	{
		private ScreenState_Level level;

		public ScreenMenu_LevelDetail(ScreenState_Level state)
			: base()
		{
			level = state;
			name = "DetailLevel";

			addEntity<Entity>(9500, Vector2.Zero);
			SIAText namelabel = addEntity<SIAText>(9510, new Vector2(0, -150));
			addEntity<Entity>(level.idimage, new Vector2(0, -50));
			SIAText difficultylabel = addEntity<SIAText>(9511, new Vector2(-50, 50));
			Difficulty difficulty = addEntity<Difficulty>(9730, new Vector2(0, 50));
			CompleteSeal seal = addEntity<CompleteSeal>(9740, new Vector2(50, 0));
			addEntity<Entity>(9592, new Vector2(-50, 150));
			addEntity<Entity>(9593, new Vector2(50, 150));

			namelabel.setText(level.name);
			difficultylabel.setText("Difficulty: ");
			difficulty.setDifficulty(level.difficulty);

			if (!ProfileManager.primaryprofile.isLevelComplete(level.world, level.level))
				seal.hide();
		}

		public override void message(String flag, Object arg)
		{
			switch (flag)
			{
				case "Play":
					Base.loadScreen(LevelManager.loadFromState(level));
					break;

				case "Cancel":
				case "Back":
					Base.returnFrom(this);
					break;

				default:
					base.message(flag, arg);
					break;
			}
		}
	}
}
