using RenvoLix;

namespace Strength_In_Arms
{
    /// <summary>
    /// Portraitures exhibited by the character
    /// </summary>
    public class Portrait : Entity_HUDItem
    {
        /// <summary>
        /// This is protected so that subclasses can show or hide the portrait.
        /// </summary>
        protected Ec_Visual visual;

        /// <summary>
        /// Create the Entity
        /// </summary>
        /// <param name="screen">Screen the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public Portrait(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // The visual is the only component: a portrait has no animation or physics of its own.
            visual = addComponent(new Ec_Visual(screen, prefab, this));
        }
    }
}
