/*
 * One link of a rope: a grabbable, non-colliding sprite joined to another body by a revolute joint
 * at its top centre. JOINFROM and JOINTO are the top centre and bottom centre in size-relative
 * coordinates, so getJoinPos() returns the point a following link would attach at.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;

namespace Strength_In_Arms
{
    public class RopeSegment : Entity_Grabbable, IEcGrabbable
    {
        static readonly Vector2 JOINFROM = new Vector2(0.5f, 0);
        static readonly Vector2 JOINTO = new Vector2(0.5f, 1);

        Ec_Grabbable grabbable;
        Ec_Visual visual;

        RevoluteJoint joint;

        public RopeSegment(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            category = CollisionCategory.Cat14;
            collideswith = CollisionCategory.None;

            grabbable = addComponent<Ec_Grabbable>(new Ec_Grabbable(screen, prefab, this));
            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            visual.visual.flux();
        }

        public void attach(Body body)
        {
            // Moves the segment so its top centre lands on its old position, which is where the
            // joint is then anchored. With origin (0.5,0.5) and size (10,40), the segment shifts
            // by (0,20).
            position -= (JOINFROM - visual.visual.origin) * size;
            joint = JointFactory.Instance.CreateRevoluteJoint(physics, body, this.body, position + (JOINFROM - visual.visual.origin) * size);
        }

        public Vector2 getJoinPos()
        {
            return position + (JOINTO - visual.visual.origin) * size;
        }

        public override EntityState save()
        {
            return null;
        }
    }
}
