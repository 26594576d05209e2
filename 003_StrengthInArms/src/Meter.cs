/*
 * A HUD meter that eases its displayed value toward the target from setValue. Each update it sizes
 * and sets a bar subentity to match.
 */
using System;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class Meter : Entity_HUDItem
	{
		private const float SPEED = .002F;

		private MeterBar bar;

		#region Components

			protected Ec_Subentities subentities;
			protected Ec_Visual visual;

		#endregion

		private float currentvalue;
		private float value;

		public Meter(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

			String[] data = PrefabManager.getPrefab(prefab, "EXTRA");

			bar = subentities.addSubentity<MeterBar>(int.Parse(data[0]), position);
		}

		public void setValue(float value)
		{
			this.value = value;
		}

		public override bool update(long ms)
		{
			if(currentvalue != value)
			{
				// The value moves at most SPEED per millisecond and never overshoots. Going from 0
				// to 1 at 16 ms steps 0.032 a frame and arrives after about 500 ms.
				currentvalue += Math.Sign(value - currentvalue) * Math.Min(Math.Abs(value - currentvalue), SPEED * ms);
			}

			// Bar width is the meter width times the value, so 0.25 on a 200-wide meter gives a
			// 50-wide bar.
			bar.size = new Vector2(size.X * currentvalue, size.Y);
			bar.setValue(currentvalue);

			return base.update(ms);
		}
	}
}
