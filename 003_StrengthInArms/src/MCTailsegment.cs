/*
 * Tail segment that is drawn only and positioned by its owner. EXTRA field 1 gives jointo and
 * field 2 openangle, parsed with the invariant culture so a '.' decimal point works in any locale.
 * attach shifts the segment so its left-middle join point lands where it was created.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using System.Globalization;


namespace Strength_In_Arms
{
    class MCTailsegment : Entity
    {
        /// <summary>
        /// Point, in fractions of the segment's size, where the next segment is placed.
        /// </summary>
        public static readonly Vector2 JOINTOPOS = new Vector2(0.75f, 0.5f);
        private static readonly Vector2 JOINPOS = new Vector2(0f, 0.5f);

        private Ec_Visual visual;
		public Vector2 jointo;
		private float closeangle;
		private float openangle;
        
        public MCTailsegment(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.closeangle = 0f;


            this.visual = base.addComponent(new Ec_Visual(screen, prefab, this));

            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");
            jointo = Helper.parseV2(data[1]);
            this.openangle = float.Parse(data[2], CultureInfo.InvariantCulture);
        }

        public void attach()
        {
            // With origin (0.5, 0.5) and size (40, 20), position moves by (20, 0), putting the
            // left-middle edge on the creation point.
            this.position -= (JOINPOS - this.visual.visual.origin) * this.size;
        }
        public void swipe()
        {
        }
        public void ret()
        {
        }
    }
}
