using System;

using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// MenuItem for storing items in the Editor
    /// </summary>
    public class MenuItem_Item : MenuItem
    {
        /// <summary>
        /// Index of the prefab for the item
        /// </summary>
        public int iditem;

        Ec_Visual visual;

        /// <summary>
        /// Create the MenuItem_Item
        /// </summary>
        /// <param name="screen">Screen the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab of the Entity</param>
        public MenuItem_Item(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {

        }

        /// <summary>
        /// Set the item represented by the MenuItem
        /// </summary>
        /// <param name="prefab">Prefab of the item to be represented</param>
        public void setItem(int prefab)
        {
            // BASE field 0 gives the item id and field 2 gives its size.
            string[] bas = PrefabManager.getPrefab(prefab, "BASE");
            iditem = int.Parse(bas[0]);
            itemsize = Helper.parseV2(bas[2]);

            string[] vis = PrefabManager.getPrefab(prefab, "VISUAL");
            // The visual is created only when the prefab has a VISUAL section.
            if (vis != null)
                visual = addComponent(new Ec_Visual(screen, prefab, this));

            string[] ani = PrefabManager.getPrefab(prefab, "ANIMATION");
            // The animation is created only when the prefab has an ANIMATION section, and the
            // visual, if any, follows it.
            if (ani != null)
            {
                Ec_Animation animation = addComponent(new Ec_Animation(screen, prefab, null));
                if (visual != null)
                    visual.syncAnimation(animation);
            }

            string[] edi = PrefabManager.getPrefab(prefab, "EDITOR");
            // The menu label comes from the first EDITOR field. The EDITOR section must exist.
            text = edi[0];
        }

        /// <summary>
        /// Shows the MenuItem_Item
        /// </summary>
        public override void show()
        {
            if (visual != null)
                visual.show();
        }

        /// <summary>
        /// Hides the MenuItem_Item
        /// </summary>
        public override void hide()
        {
            if (visual != null)
                visual.hide();
        }
    }
}
