/*
 * A Graphic subtype that adds nothing and is built exactly like its base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using RenvoLix;

namespace Strength_In_Arms
{
	public class SIAGraphic : Graphic
	{
		public SIAGraphic(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{

		}
	}
}
