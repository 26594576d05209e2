/*
 * HUD and preview entities: HUDName shows a name by selecting it as its visual's subimage, and
 * Stamp builds its components only in loadItem from the BASE, VISUAL and ANIMATION sections of
 * another prefab and draws with partial transparency.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
    public class HUDName : Entity_HUDItem
    {
        protected Ec_Visual visual;

        public HUDName(Screen screen, Entity parent, int prefab)
            :base(screen, parent, prefab)
        {
            visual = addComponent(new Ec_Visual(screen, prefab, this));
        }

        public void setName(string name)
        {
            visual.visual.subimage = name;
        }
    }

    /// <summary>
    /// Has no components after construction; loadItem must run before it can be drawn.
    /// </summary>
    public class Stamp : Entity
    {
        public int iditem;

        Ec_Visual visual;

        public Stamp(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }

        /// <summary>
        /// Takes the item id from BASE field 0 and size from BASE field 2, adds a visual or an
        /// animation only when the prefab defines that section, and sets alpha to 100 of 255.
        /// </summary>
        public void loadItem(int prefab)
        {
            string[] base_vars = PrefabManager.getPrefab(prefab, "BASE");
            iditem = int.Parse(base_vars[0]);
            size = Helper.parseV2(base_vars[2]);

            string[] visual_vars = PrefabManager.getPrefab(prefab, "VISUAL");
            if (visual_vars != null)
            {
                visual = addComponent(new Ec_Visual(screen, prefab, this));
            }

            string[] animation_vars = PrefabManager.getPrefab(prefab, "ANIMATION");
            if (animation_vars != null)
            {
                addComponent(new Ec_Animation(screen, prefab, null));
            }

            visual.visual.color.A = 100;
        }
    }
}
