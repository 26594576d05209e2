/*
 * An entity with a sound and a visual that plays its Scroll sound once, as soon as it is created.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class Scroll : Entity
    {
        enum Sounds { Scroll }

        Ec_Sound sound;
        Ec_Visual visual;

        public Scroll(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.sound = base.addComponent<Ec_Sound>(new Ec_Sound(screen, prefab, this));
            this.visual = base.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            this.sound.play((int)Sounds.Scroll);
        }
    }
}
