/*
 * Physics torso that builds a tail of five MCTailsegment pieces from EXTRA field 0 and one end
 * piece from field 1. Each piece is created at its predecessor's join point, TAILSEGMENTPOS on the
 * torso and JOINTOPOS on each segment, scaled by the predecessor's size, then attached and drawn
 * one DISTANCESTEP behind it.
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
    public class MCTorso : Entity_Physic
    {
        private const int TAILSEGMENTS = 5;

        private static readonly Vector2 TAILSEGMENTPOS = new Vector2(0.975f,0.6f);
        
        private MCTailsegment ts;
        private Ec_Subentities subentities;
        private Ec_Visual visual;

        public MCTorso(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.category = CollisionCategory.Cat6;
            this.collideswith = CollisionCategory.Cat3;

            this.subentities = addComponent(new Ec_Subentities(screen, prefab, this));
            this.visual = base.addComponent(new Ec_Visual(screen, prefab, this));


            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");

            Entity lastpoint = this;
			Vector2 offset = TAILSEGMENTPOS;
			for (int i = 0; i < TAILSEGMENTS; i++)
			{
				ts = subentities.addSubentity<MCTailsegment>(int.Parse(data[0]), lastpoint.position + (offset - this.visual.visual.origin) * lastpoint.size);
				ts.attach();
				// Each piece sits one DISTANCESTEP further back, so the end piece ends up six
				// steps behind the torso.
				ts.distance = lastpoint.distance - DISTANCESTEP;
				lastpoint = ts;
				offset = MCTailsegment.JOINTOPOS;
			}
			ts = subentities.addSubentity<MCTailsegment>(int.Parse(data[1]), lastpoint.position + (offset - this.visual.visual.origin) * lastpoint.size);
			ts.attach();
			ts.distance = lastpoint.distance - DISTANCESTEP;
        }

    }
}
