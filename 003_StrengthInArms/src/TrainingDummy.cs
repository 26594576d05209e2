/*
 * A target that can be struck. It is a physics sensor pinned near its bottom by a fixed revolute
 * joint, with a fixed angle spring pulling it upright. A hit flashes its sprite, and a Knockback
 * hit also adds velocity, so it swings about the pin. The position setter moves the pin with the
 * body so the two stay together.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Controllers;

namespace Strength_In_Arms
{
    public class TrainingDummy : Entity_Physic, IDamagable, IEditable
    {
        private FarseerGames.FarseerPhysics.Dynamics.Joints.FixedRevoluteJoint revjoint;
        private FixedAngleSpring upright;
        private Ec_Visual visual;
        public TrainingDummy(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.category = CollisionCategory.Cat4;
            this.collideswith = CollisionCategory.Cat5;
            this.IsSensor = true;
            // The pivot is half the body's height below its centre; for example, a height of 80
            // puts the anchor 40 units below.
            this.revjoint = JointFactory.Instance.CreateFixedRevoluteJoint(screen.physics, body, position + new Vector2(0, size.Y / 2));
            // A fixed angle spring on the body, with both constants set to 1, returns it toward
            // its rest angle after a swing.
            this.upright = SpringFactory.Instance.CreateFixedAngleSpring(screen.physics, body, 1, 1);
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
        }
        public override Vector2 position
        {
            get
            {
                return base.position;
            }
            set
            {
                base.position = value;
                // Without this, moving the dummy would leave the pin at its old spot and the joint
                // would pull the body back to it.
                this.revjoint.Anchor = value + new Vector2(0, size.Y / 2);

            }
        }
        public bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
        {
            this.visual.visual.setFlash();
            // A bitwise flag test, so Knockback can be combined with other effects. Hits without
            // it only flash.
            if ((effect & HitEffect.Knockback) == HitEffect.Knockback)
            {
                // Example: force 5 and direction (1, 0) add (5, 0) to the current velocity.
                this.body.LinearVelocity += force * hitdirection;
            }
            // Always reports the hit as taken; damage is not used.
            return true;
        }

        void IEditable.kill() => base.kill();

        float IEditable.distance => base.distance;
    }
}
