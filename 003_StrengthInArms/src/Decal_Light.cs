/*
 * A decal entity that also carries a light component built from its prefab.
 */
using RenvoLix;

namespace Strength_In_Arms
{
	public class Decal_Light : Entity_Decal
	{
		Ec_Light light;

		public Decal_Light(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
		}
	}
}
