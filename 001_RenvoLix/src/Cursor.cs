/*
 * An entity carrying a single visual component, which init recolours and hide hides.
 */
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public class Cursor : Entity
    {
        Ec_Visual visual;

        public Cursor(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            // The component is built from the same prefab as the entity.
            visual = this.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }

        public void init(Color color)
        {
            this.visual.visual.color = color;
        }

        public void hide()
        {
            this.visual.hide();
        }
    }
}
