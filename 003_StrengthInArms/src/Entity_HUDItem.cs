/*
 * An empty Entity subclass that marks an entity as a HUD item, e.g. StatDisplay.
 */
using RenvoLix;

namespace Strength_In_Arms
{
    public class Entity_HUDItem : Entity
    {
        public Entity_HUDItem(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }
    }
}
