/*
 * A background scene entity sized to the whole screen. It spawns one subentity at the origin for
 * each prefab id in the pipe-separated EXTRA[0] list.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class Entity_Scene : Entity
    {
        protected Ec_Subentities subentities;
        Ec_Visual visual;

        public Entity_Scene(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.size = screen.bounds;

            subentities = base.addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            visual = base.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");

            // For example "12|15" yields two background entities; an empty segment makes int.Parse
            // throw.
            string[] backgrounds = extra[0].Split('|');
            foreach (string background in backgrounds)
            {
                subentities.addSubentity<Entity>(int.Parse(background), Vector2.Zero);
            }
        }

    }
}
