/*
 * A menu item that shows and hides only its own visual component, in place of the base show and
 * hide.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using RenvoLix;

namespace Strength_In_Arms
{
	public class MenuItem_Player : MenuItem
	{
		protected Ec_Visual visual;

		public MenuItem_Player(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}

		public override void show()
		{
			visual.show();
		}

		public override void hide()
		{
			visual.hide();
		}
	}
}
