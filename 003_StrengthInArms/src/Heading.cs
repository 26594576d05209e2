/*
 * A plain entity that has only a light and a visual component.
 */
using RenvoLix;

namespace Strength_In_Arms
{
    public class Heading : Entity
    {
        Ec_Light light;
        Ec_Visual visual;

        public Heading(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.light = base.addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
            this.visual = base.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }
    }
}
