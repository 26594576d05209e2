/*
 * Moves a sprite rightward at a random speed. Once it has fully passed the right screen bound,
 * reset places it just off the left bound at a new random height and speed, so it drifts across
 * forever.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
	public class Cloud : Entity
	{
		const float SPEEDMIN = 0.1f;
		const float SPEEDRANGE = 0.1f;

		float speed;

		Ec_Visual visual;

		public Cloud(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

			reset();
		}

		void reset()
		{
			speed = SPEEDMIN + Helper.getRandom() * SPEEDRANGE;

			// X puts the sprite's right edge on the left bound, with origin read as a fraction of
			// size. Y falls in the top quarter, between -bounds.Y/2 and -bounds.Y/4.
			position = new Vector2(-screen.bounds.X / 2 - size.X * (1 - visual.visual.origin.X), Helper.getRandom() * screen.bounds.Y / 4 - screen.bounds.Y / 2);
		}

		public override bool update(long ms)
		{
			position += new Vector2(speed * ms, 0f);

			if (position.X - size.X * visual.visual.origin.X > screen.bounds.X / 2)
			{
				reset();
			}

			return base.update(ms);
		}
	}
}
