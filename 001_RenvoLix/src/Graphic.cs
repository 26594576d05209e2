/*
 * An entity whose constructor attaches an Ec_Visual component built from the same screen and
 * prefab, keeping a reference to it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public class Graphic : Entity
    {
        Ec_Visual visual;

        public Graphic(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            this.visual = this.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }
    }
}
