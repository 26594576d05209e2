/*
 * A short-lived explosion effect that plays its "Explosion" animation once and removes itself when
 * that animation reports back. Light and visual are both tied to the animation, so every frame
 * change shows in both. The creator is expected to call init right after construction to tint the
 * effect and scale it by power.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

	public class Effect_Explosion : Entity, IEcAnimation
	{
        private Ec_Animation animation;
        private Ec_Light light;
        private Ec_Visual visual;

        public Effect_Explosion(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            animation = addComponent(new Ec_Animation(screen, prefab, this));
            light = addComponent(new Ec_Light(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            // Both components follow the animation's frames rather than running on their own.
            light.syncAnimation(animation);
            visual.syncAnimation(animation);

            animation.playSingle("Explosion");
        }

        public void init(Color color, float power)
        {
            visual.visual.color = color;
            // Power multiplies the current size, so a power of 2 doubles it and 0.5 halves it.
            size *= power;
            light.setColor(color);
        }

        /// <summary>
        /// Any callback for "Explosion" kills the effect, whatever the frame; other ids are
        /// ignored.
        /// </summary>
        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                case "Explosion":
                    kill();
                    return;
            }
        }
	}
}
