/*
 * Base for the parts of an entity. Each part keeps its screen, must release whatever it owns in
 * delete and move forward in update, and may react to changes of its entity through the change
 * hooks, which do nothing by default.
 */
using Microsoft.Xna.Framework;

namespace RenvoLix {
    /// <summary>
    /// An EC (entity component) is the component within a component entity system that represents a facet of an entity.
    /// By attaching different components to an entity, the user can create complex behaviours.
    /// </summary>
    public abstract class Ec {
        /// <summary>
        /// Screen this component is a part of.
        /// </summary>
        protected Screen screen;

        /// <summary>
        /// Constructor for the base EC.
        /// </summary>
        /// <param name="screen">Screen this component is a part of</param>
        public Ec(Screen screen) {
            this.screen = screen;
        }

        /// <summary>
        /// Deletes this component, removing any resources it owns.
        /// </summary>
        public abstract void delete();

        /// <summary>
        /// Updates this component. To be overriden by child classes. To remove your object or terminate it, call delete on it.
        /// </summary>
        /// <param name="ms">Time since last update</param>
        public abstract void update(long ms);

        // Change commands
        public virtual void setDirection(Direction direction) { }
        public virtual void setDistance(float distance) { }
        /// <summary>
        /// Ec_Subentities reads the parent's current value as the old one, so these hooks give
        /// correct offsets only if they are called before the entity stores its new value.
        /// </summary>
        public virtual void setPosition(Vector2 position) { }
        public virtual void setRotation(float rotation) { }
        public virtual void setSize(Vector2 size) { }
    }
}
