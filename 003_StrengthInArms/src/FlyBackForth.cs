/*
 * Moves the entity's distance between 0 and 2.9999 at 0.0002 per ms, reversing at each end. The
 * band between 1 and 2 is skipped both ways by snapping to its far bound. For example, 1.0001
 * jumps to 2 going forth.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
	public class FlyBackForth : Entity
	{
		bool forth;

		Ec_Visual visual;

		public FlyBackForth(ScreenGame_Level screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}

		public override bool update(long ms)
		{
			if (forth)
			{
				distance += 0.0002f * ms;
				if (distance >= 1 && distance < 2)
				{
					distance = 2;
				}
				if (distance >= 3)
				{
					distance = 2.9999f;
					forth = false;
				}
			}
			else
			{
				distance -= 0.0002f * ms;

				if (distance > 1 && distance <= 2)
				{
					distance = 1;
				}
				if (distance <= 0)
				{
					distance = 0f;
					forth = true;
				}
			}

			return base.update(ms);
		}
	}
}
