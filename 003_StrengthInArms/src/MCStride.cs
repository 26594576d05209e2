/*
 * A physics entity with collisions turned off, pinned to another body by a revolute joint at its
 * current position. An angle joint holds its angle relative to that body. attach must run before
 * turn, since turn changes the angle joint's target and the joint is only created in attach.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace Strength_In_Arms
{
    class MCStride : Entity_Physic
    {
        AngleJoint angle;
        RevoluteJoint joint;

        Ec_Visual visual;

        public MCStride(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.category = CollisionCategory.None;
            this.collideswith = CollisionCategory.None;

            this.visual = base.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }

        public void attach(FarseerGames.FarseerPhysics.Dynamics.Body joinbody, float initialangle)
        {
            this.joint = JointFactory.Instance.CreateRevoluteJoint(this.physics, joinbody, this.body, this.position);

            this.angle = JointFactory.Instance.CreateAngleJoint(this.physics, joinbody, this.body);
            this.angle.TargetAngle = initialangle;
        }

        public void turn(float ang)
        {
            // The change is relative: turning by 0.1 twice from 0 gives a target angle of 0.2.
            this.angle.TargetAngle += ang;
        }
    }
}
