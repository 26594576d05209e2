/*
 * Scenery entity with only a visual component, showing its prefab's image without physics or
 * behaviour.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Strength_In_Arms
{
    public class Illustration : Entity
    {
        private Ec_Visual visual;
        public Illustration(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
			this.visual = addComponent(new Ec_Visual(screen, prefab, this));
        }
    }
}
