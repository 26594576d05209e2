/*
 * Builds the custom level creation menu: a backdrop, a title, a name label, an input box filled
 * with "UNTITLED", and further entities placed by prefab id. Messages arriving at the screen
 * choose what happens next. "Play" creates a template level named from whatever text the input box
 * holds, sends it "Custom Load" with true, and loads it. "Back" returns from this screen, and any
 * other flag goes to the base menu.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Strength_In_Arms
{
    /// <summary>
    /// Screen for creating a new custom level
    /// </summary>
    public class ScreenMenu_LevelCreate : Screen_Menu
    {
        SIAText tbtitle;
        SIAText tbnamelabel;

        InputBox ibname;
        
        /// <summary>
        /// Create a new screen
        /// </summary>
        public ScreenMenu_LevelCreate()
        {
            name = "Create Level";
            addEntity<Entity>(9500, new Vector2(0, 0));
            tbtitle = addEntity<SIAText>(9510, new Vector2(0, -150));
            addEntity<Entity>(9703, new Vector2(0, -50));
            tbnamelabel = addEntity<SIAText>(9511, new Vector2(-50, 50));
            // The field is typed as InputBox, but the entity built here is an SIAInputBox; "Play"
            // reads the level name from it.
            ibname = addEntity<SIAInputBox>(9520, new Vector2(50, 50));
            addEntity<Entity>(9592, new Vector2(-50, 150));
            addEntity<Entity>(9593, new Vector2(50, 150));

            tbtitle.setText("Ye Olde Building Permit");
            ibname.setText("UNTITLED");
            tbnamelabel.setText("Level Name: ");
        }

        /// <summary>
        /// Handles messages directed at the menu
        /// </summary>
        /// <param name="flag">name of the message</param>
        /// <param name="arg">extra bit passed with the message</param>
        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Play":
                    ScreenLevel_Template s = new ScreenLevel_Template();
                    // The name and the "Custom Load" message are both applied to the new screen
                    // before loadScreen hands it over.
                    s.name = ibname.getText();
                    s.message("Custom Load", true);
                    Base.loadScreen(s);

                    break;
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
