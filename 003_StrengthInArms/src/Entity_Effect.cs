/*
 * An entity subclass that adds nothing to the base Entity behaviour.
 */
using RenvoLix;

namespace Strength_In_Arms
{
	public class Entity_Effect : Entity
	{
		public Entity_Effect(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
		{
		}
	}
}
