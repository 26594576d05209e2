/*
 * Profile summary screen showing the profile's name and last-played time. Play starts the game
 * under that profile, and Cancel or Back return to the previous screen.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Strength_In_Arms
{
    public class ScreenMenu_ProfileDetail : Screen_Menu
    {
        SIAProfile subject;

        public ScreenMenu_ProfileDetail(SIAProfile subject)
        {
            this.name = "Detail Profile";
            this.subject = subject;

            addEntity<Entity>(9500, new Vector2(0, 0));

            SIAText name = addEntity<SIAText>(9510, new Vector2(0, -150));
            addEntity<Entity>(9710, new Vector2(0, -50));

            SIAText lastplayed = addEntity<SIAText>(9510, new Vector2(0, 50));
            addEntity<Entity>(9592, new Vector2(-50, 150));
            addEntity<Entity>(9593, new Vector2(50, 150));

            name.setText(subject.name);
            // lastplayed is stored as DateTime ticks, the same form Play writes, and the "g"
            // format shows it as a short date and time.
            lastplayed.setText("Last Played: " + new DateTime(subject.lastplayed).ToString("g"));
        }
        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Play":
                    {
                        // Order matters here. The profile is made primary and stamped before
                        // savePrimary, so the saved copy carries the new time, and it is attached
                        // to controller 0's user before the world select screen loads.
                        ProfileManager.setPrimary(subject);
                        subject.lastplayed = DateTime.Now.Ticks;
                        ProfileManager.savePrimary();
                        controllers[0].user.userdata = subject;
                        Base.loadScreen(new ScreenGame_SelectWorld());
                        break;
                    }
                case "Cancel":
                    {
                        Base.returnFrom(this, "", null);
                        break;
                    }
                case "Back":
                    {
                        Base.returnFrom(this, "", null);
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
