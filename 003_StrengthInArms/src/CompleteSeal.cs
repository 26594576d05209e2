/*
 * A plain scene entity that only draws its prefab's sprite, which hide() turns off through the
 * visual component.
 */
using RenvoLix;

namespace Strength_In_Arms
{
    public class CompleteSeal : Entity
    {
        Ec_Visual visual;

        public CompleteSeal(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }

        public void hide()
        {
            visual.hide();
        }
    }
}
