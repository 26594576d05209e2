/*
 * A HUD element that consists only of a visual component built from its prefab.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

	public class RedXHUD : Entity_HUD
	{
        private Ec_Visual visual;
        
		public RedXHUD(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
		{
		    visual = addComponent(new Ec_Visual(screen, prefab, this));
		}
	}
}
