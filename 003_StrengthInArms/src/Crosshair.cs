/*
 * A lit marker entity. init tints its visual after construction, so callers set the colour through
 * init.
 */
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class Crosshair : Entity
	{
		#region Components

			private Ec_Light light;
			private Ec_Visual visual;

		#endregion

		public Crosshair(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}

		public void init(Color color)
		{
			visual.visual.color = color;
		}
	}
}
