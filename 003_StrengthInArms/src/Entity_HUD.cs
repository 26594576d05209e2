/*
 * Base for HUD entities, whose save returns null instead of an entity state.
 */
using RenvoLix;

namespace Strength_In_Arms
{
	public class Entity_HUD : Entity
	{
		public Entity_HUD(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{ }

		public override EntityState save()
		{
			return null;
		}
	}
}
