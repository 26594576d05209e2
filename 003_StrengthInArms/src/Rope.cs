/*
 * Static, non-colliding grabbable anchor that hangs a chain of RopeSegment subentities from
 * itself. The first segment is attached to the anchor's body, and each further segment is created
 * at the previous segment's join position and attached to that segment's body, so the chain is
 * built in order outward from the anchor.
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


namespace Strength_In_Arms
{
    public class Rope : Entity_Grabbable , IEcGrabbable
    {
        private const int ROPESEGMENTS = 8;

        private Ec_Grabbable grabbable;
        private Ec_Subentities subentities;
        private Ec_Visual visual;

        public Rope(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
        {
            this.body.IsStatic = true;
            this.category = CollisionCategory.Cat14;
            this.collideswith = CollisionCategory.None;

            this.grabbable = addComponent(new Ec_Grabbable(screen, prefab, this));
            this.subentities = addComponent(new Ec_Subentities(screen, prefab, this));
            this.visual = base.addComponent(new Ec_Visual(screen, prefab, this));

            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");

            RopeSegment lastpoint = this.subentities.addSubentity<RopeSegment>(int.Parse(data[0]), this.position);
			lastpoint.attach(this.body);
			// ROPESEGMENTS counts only the segments after the first, giving nine in all.
			for (int i = 0; i < ROPESEGMENTS; i++)
			{
				RopeSegment nextpoint = this.subentities.addSubentity<RopeSegment>(int.Parse(data[0]), lastpoint.getJoinPos());
				nextpoint.attach(lastpoint.body);
				lastpoint = nextpoint;
			}
			this.visual.visual.flux();
        }

    }
}
