/*
 * Fills the screen with drifting leaves and removes them all when deleted. The prefab's first
 * EXTRA field is a "|"-separated list of leaf prefab ids, and 45 leaves are spawned for each id at
 * random points spread over the screen bounds around the origin. The generator's own visual is
 * only shown in edit mode, so it acts as an editor marker.
 */
using System;
using System.Collections.Generic;

namespace Strength_In_Arms
{
    using RenvoLix;
    using Microsoft.Xna.Framework;

    public class LeafGenerator : Entity, IEditable
    {
        private List<LeafBreeze> leaves;
        private Ec_Visual visual;
        
        public LeafGenerator(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            leaves = new List<LeafBreeze>();
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            // Each id must parse as an integer or the constructor throws; "12|15" gives 90 leaves.
            string[] ids = extra[0].Split('|');

            foreach (string sid in ids)
            {
                for (int i = 0; i < 45; i++)
                {
                    // If getRandom returns values from 0 to 1, the positions range from -bounds/2
                    // to +bounds/2, centring the leaves on the origin.
                    leaves.Add(screen.addEntity<LeafBreeze>(int.Parse(sid), new Vector2(Helper.getRandom(), Helper.getRandom()) * screen.bounds - screen.bounds / 2));
                }
            }
            
            if (!screen.editmode)
            {
                visual.hide();
            }
        }
        
        /// <summary>
        /// The generator owns its leaves, so they are killed here before the base deletion.
        /// </summary>
        public override void delete()
        {
            foreach (LeafBreeze leaf in leaves)
            {
                leaf.kill();
            }
            
            base.delete();
        }
        
        #region IEditable
        
        /// <summary>
        /// The explicit IEditable members forward to the base entity.
        /// </summary>
        void IEditable.kill() { base.kill(); }
		
		float IEditable.distance
		{
			get { return base.distance; }
		}
		
		#endregion
    }
}
