using System.Linq;

using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// Button for selecting between profiles on the Profile Select screen
    /// </summary>
    public class ProfileButton : Entity_Form
    {
        SIAProfile profile;

        private Ec_Subentities subentities;
        SIATextBox textbox;

        private enum Sounds
        {
            Select,
            Activate,
        }

        /// <summary>
        /// Create the ProfileButton
        /// </summary>
        /// <param name="screen">Screen the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public ProfileButton(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            subentities = addComponent(new Ec_Subentities(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            // The label is placed 300 below the button.
            textbox = subentities.addSubentity<SIATextBox>(int.Parse(extra[0]), new Vector2(0, 300));
            // Buttons start as "create new". setProfile replaces this text once a profile is
            // assigned.
            textbox.setText("Create a new profile");
        }

        /// <summary>
        /// Gets the nearest point on the Entity from a given point
        /// Subentities are also considered points
        /// </summary>
        /// <param name="point">Point to be compared against</param>
        /// <returns>The nearest point of the Entity to the point</returns>
        public override Vector2 getNearestPoint(Vector2 point)
        {
            // The label subentity is also counted, so pointing at the text selects the button too.
            Vector2 closest = base.getNearestPoint(point);
            float closestdist = Vector2.Distance(closest, point);
            foreach (Entity e in subentities)
            {
                Vector2 check = e.getNearestPoint(point);
                float checkdist = Vector2.Distance(check, point);
                if (checkdist < closestdist)
                {
                    closest = check;
                    closestdist = checkdist;
                }
            }

            return closest;
        }

        /// <summary>
        /// Callback when pointed at and activated by the cursor
        /// </summary>
        /// <param name="user">The owner of the device poiting at the entity</param>
        public override void owned(User user)
        {
            // A button without a profile opens profile creation. A button with a profile opens
            // that profile's details.
            if (profile == null)
            {
                Base.pushScreen(new ScreenMenu_ProfileCreate());
            }
            else
            {
                Base.pushScreen(new ScreenMenu_ProfileDetail(profile));
            }
            base.owned(user);
            sound.play((int)Sounds.Activate);
            // The cursor is disconnected after pushing the new screen, so the same press does not
            // select again.
            controlled.disconnect();
        }

        /// <summary>
        /// Sets the profile information for the ProfileButton
        /// </summary>
        /// <param name="profile">SIAProfile to display and select</param>
        public void setProfile(SIAProfile profile)
        {
            this.profile = profile;
            // The profile must not be null, since its name is read straight away.
            textbox.setText(profile.name);
        }
    }
}
