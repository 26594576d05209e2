/*
 * A menu that hides itself as soon as it is built.
 */
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class Menu_Editor : Menu
	{
		public Menu_Editor(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			hide();
		}
	}
}
