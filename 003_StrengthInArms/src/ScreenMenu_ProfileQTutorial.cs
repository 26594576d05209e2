/*
 * Asks the primary profile whether to play the tutorial. Yes loads the level state from
 * FILETUTORIAL and builds a game screen from it, and No goes straight to world selection.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Strength_In_Arms
{
    public class ScreenMenu_ProfileQTutorial : Screen_Menu
    {
        const string FILETUTORIAL = "Base/Levels/TUTORIAL.slv";
        public ScreenMenu_ProfileQTutorial()
        {
            this.name = "QTutorial";

            addEntity<Entity>(9500, new Vector2(0, 0));

            SIAText title = addEntity<SIAText>(9510, new Vector2(0, -150));
            addEntity<Entity>(9700, new Vector2(0, -50));
            SIAText question = addEntity<SIAText>(9510, new Vector2(0, 50));
            addEntity<Entity>(9594, new Vector2(-50, 150));
            addEntity<Entity>(9595, new Vector2(50, 150));

            // Reads ProfileManager.primaryprofile, so a primary profile has to be set before this
            // screen is built.
            title.setText("Welcome, " + ProfileManager.primaryprofile.name);
            question.setText("Do you wish to play the tutorial?");
        }

        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Yes":
                    {
                        // The level is loaded as a state first and only then turned into a screen,
                        // with an empty flag and a null argument.
                        ScreenState gamestate = LevelManager.loadLevelState(FILETUTORIAL);
                        Base.loadScreen(LevelManager.loadFromState(gamestate, "", null));
                        break;
                    }
                case "No":
                    {
                        Base.loadScreen(new ScreenGame_SelectWorld());
                        break;
                    }
                default:
                    {
                        base.message(flag, arg);
                        break;
                    }
            }
        }
    }
}
