/*
 * A decal whose visual follows an animation component built from the same prefab, so its frames
 * change as the animation plays.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

	public class Decal_Animated : Entity_Decal
	{
        private Ec_Animation animation;

        public Decal_Animated(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
		{
            animation = addComponent(new Ec_Animation(screen, prefab, null));
            visual.syncAnimation(animation);
		}
	}
}
