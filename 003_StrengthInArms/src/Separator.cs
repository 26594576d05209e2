/*
 * An entity that consists only of a visual component built from its prefab.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

	public class Separator : Entity
	{
        Ec_Visual visual;
        
		public Separator(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
		{
            visual = addComponent(new Ec_Visual(screen, prefab, this));
		}
	}
}
