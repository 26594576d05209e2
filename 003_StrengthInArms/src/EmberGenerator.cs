/*
 * Editor-placed spawner that creates 45 Ember entities for every prefab id listed in its EXTRA
 * data and scatters them across the screen. Its own marker sprite is hidden outside edit mode.
 * Deleting the generator kills every ember it spawned.
 */
using System;
using System.Collections.Generic;
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class EmberGenerator : Entity, IEditable
    {
        List<Ember> embers;

        Ec_Visual visual;

        public EmberGenerator(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            embers = new List<Ember>();

            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            string[] prefabs = extra[0].Split('|');
            // EXTRA[0] holds '|'-separated prefab ids, so two ids yield 90 embers, and a
            // non-numeric id makes int.Parse throw.
            foreach (string p in prefabs){
                for (int c = 0; c < 45; ++c)
                {
                    embers.Add(screen.addEntity<Ember>(int.Parse(p), new Vector2(Helper.getRandom() * screen.bounds.X - screen.bounds.X / 2, Helper.getRandom() * screen.bounds.Y - screen.bounds.Y / 2)));
                }
            }
            if (!screen.editmode)
            {
                visual.hide();
            }
        }

        /// <summary>
        /// The embers are killed before the base delete, so none outlive their generator.
        /// </summary>
        public override void delete()
        {
            foreach (Ember e in embers)
            {
                e.kill();
            }
            base.delete();
        }

        #region IEditable Members

        void IEditable.kill()
        {
            kill();
        }

        float IEditable.distance
        {
            get { return distance; }
        }

        #endregion
    }
}
