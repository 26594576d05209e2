/*
 * A menu entry that stands for one player profile and shows the profile's name as its text.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
  public class MenuItem_PlayerProfile : MenuItem
  {
    private Ec_Visual visual;
    private SIAProfile profile;
    public MenuItem_PlayerProfile(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
    }
    public SIAProfile getProfile()
    {
      return profile;
    }
    /// <summary>
    /// The name is copied once, so a later change to the profile's name does not update the text; a
    /// null profile throws.
    /// </summary>
    public void setProfile(SIAProfile profile)
    {
      this.profile = profile;
      this.text = profile.name;
    }

    public override void show()
    {
      visual.show();
    }

    public override void hide()
    {
      visual.hide();
    }
  }
}
