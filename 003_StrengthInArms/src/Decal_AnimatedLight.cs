/*
 * A decal whose light and sprite both follow one shared animation component, so the glow and the
 * image change frames together.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class Decal_AnimatedLight : Entity_Decal
    {
        private Ec_Animation animation;
        private Ec_Light light;
        public Decal_AnimatedLight(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // The animation gets a null callback target, so it only drives the light and the
            // visual.
            this.animation = addComponent(new Ec_Animation(screen, prefab, null));
            this.light = addComponent(new Ec_Light(screen, prefab, this));
            this.light.syncAnimation(this.animation);
            this.visual.syncAnimation(this.animation);
        }
    }
}
