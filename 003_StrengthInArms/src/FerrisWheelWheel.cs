/*
 * A non-colliding wheel that turns steadily around a pin on another body. attach creates a
 * revolute joint at the wheel's current position, which holds it in place, and an angle joint
 * whose target angle update lowers a little each tick. The rotation rate is fixed by SPEED and the
 * elapsed milliseconds.
 */
namespace Strength_In_Arms
{
    using RenvoLix;
    using Microsoft.Xna.Framework;
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Factories;
    using FarseerGames.FarseerPhysics.Dynamics;
    using FarseerGames.FarseerPhysics.Collisions;
    using FarseerGames.FarseerPhysics.Dynamics.Joints;
    
    public class FerrisWheelWheel : Entity_Physic
    {
        private const float SPEED = 0.0001f;
        
        private RevoluteJoint joint;
        private AngleJoint angle;

        private Ec_Visual visual;

        public FerrisWheelWheel(Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            category = CollisionCategory.None;
            collideswith = CollisionCategory.None;
            visual = addComponent(new Ec_Visual(screen, prefab, this));
        }

        /// <summary>
        /// Must be called before the first update, because update uses the angle joint this
        /// creates.
        /// </summary>
        public void attach(Body joinbody)
        {
            joint = JointFactory.Instance.CreateRevoluteJoint(physics, joinbody, body, position);
            angle = JointFactory.Instance.CreateAngleJoint(physics, joinbody, body);
        }
        
        public override bool update(long ms)
        {
            // The target falls by SPEED per millisecond: a 16 ms tick lowers it by 0.0016 rad, and
            // 1000 ms lowers it by 0.1 rad.
            angle.TargetAngle -= SPEED * ms;
            
            return base.update(ms);
        }
        
        public override EntityState save()
        {
            return null;
        }
    }
}
