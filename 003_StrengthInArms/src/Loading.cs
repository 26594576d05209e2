/*
 * A loading indicator that starts hidden and is shown or hidden only through its visual component.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
  class Loading : Entity
  {
    private Ec_Visual visual;
    public Loading(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
      visual.hide();
    }
    public void show()
    {
      visual.show();
    }
    public void hide()
    {
      visual.hide();
    }
  }
}
