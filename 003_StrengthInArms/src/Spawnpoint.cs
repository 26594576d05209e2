using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// Manages the spawnpoint location on a level
    /// </summary>
    class Spawnpoint : Entity, IEditable
    {
        private Ec_Animation animation;
        private Ec_Visual visual;

        /// <summary>
        /// Create the Spawnpoint
        /// </summary>
        /// <param name="screen">ScreenPhysic_Game the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Prefab of the entity</param>
        public Spawnpoint(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // The animation has no callback owner. It only drives the visual.
            animation = addComponent(new Ec_Animation(screen, prefab, null));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            visual.syncAnimation(animation);
        }

        /// <summary>
        /// Set the position of the Entity
        /// </summary>
        public override Vector2 position
        {
            // Every move also updates the screen's spawn point. This includes placement in the
            // editor and loading, so the two never disagree.
            set
            {
                base.position = value;
                screen.spawnpoint = position;
            }
        }

        void IEditable.kill()
        {
            kill();
        }

        float IEditable.distance
        {
            get { return distance; }
        }
    }
}
