/*
 * Note entity drawn with its prefab's visual, which has flux called on it at creation; it has no
 * other behaviour.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Strength_In_Arms
{
    public class StartNote : Entity
    {
        private Ec_Visual visual;

        public StartNote(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
		{
			this.visual = addComponent(new Ec_Visual(screen, prefab, this));
            this.visual.visual.flux();
        }
    }
}
