/*
 * A visual-only entity whose size is set to its screen's bounds, so its visual spans the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using RenvoLix;

namespace Strength_In_Arms
{
	class Backdrop : Entity
	{
		#region Components

			private Ec_Visual visual;

		#endregion

		public Backdrop(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			size = screen.bounds;

			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}
	}
}
