/*
 * Base for menu items. The size set up by the entity's constructor is kept as the item's natural
 * size, and the display text is read from the first field of the prefab's MENU segment. Any later
 * size request keeps the natural proportions.
 */
using Microsoft.Xna.Framework;

namespace RenvoLix {
    public abstract class MenuElement : Entity {
        protected Vector2 itemsize;
        protected string text;

        public abstract void show();
        public abstract void hide();

        public override Vector2 size {
            get {
                return base.size;
            }
            set {
                // The stored size is always itemsize times the scale that Helper.scaleToFit gives
                // for the requested size, so the shape never changes.
                base.size = itemsize * Helper.scaleToFit(itemsize, value);
            }
        }

        /// <summary>
        /// Constructs a MenuItem with a default position of top left, and default size of the subimage.
        /// </summary>
        /// <param name="screen">Containing screen</param>
        /// <param name="parent">Menu containing this item</param>
        /// <param name="prefab">Prefab data strings which define the entity</param>
        public MenuElement(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab) {
            // Captured before any later resizing, so it is the natural size from the prefab.
            itemsize = size;

            // Setup rest of constructor
            string[] details = PrefabManager.getPrefab(prefab, "MENU");
            text = details[0];
        }

        /// <summary>
        /// Gets the display text of the menu element.
        /// </summary>
        public virtual string getText() {
            return text;
        }
    }
}
