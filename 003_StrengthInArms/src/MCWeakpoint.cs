/*
 * A weak point joined to a Mechacroc part by a revolute joint and an angle joint, in the same way
 * as the cannon. Hits pass their damage on to the parent Mechacroc, then start an invulnerability
 * timer whose length grows with the damage. While that timer runs, hits are refused.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;
using System.Xml.Serialization;
using RenvoLix;

namespace Strength_In_Arms
{
    public class MCWeakpoint: Entity_Physic, IDamagable
    {
        private enum Timers
        {
            Invuln
        }

        /// <summary>
        /// Joint point as a fraction of sprite size, measured from the visual origin.
        /// </summary>
        private static readonly Vector2 JOINPOS = new Vector2(.5f, .85f);

        private const float SPEED = .001f;

        private AngleJoint ajoint;
        private Ec_Timer timer;
        private Ec_Visual visual;
        private RevoluteJoint joint;

        private Vector2 initanchor;

        public MCWeakpoint(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.category = CollisionCategory.Cat6;
            this.collideswith = CollisionCategory.Cat5;
            this.timer = addComponent<Ec_Timer>(new Ec_Timer(screen, prefab, null));
            this.visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
             
            this.visual.visual.flux();
        }

        public void attach(Body joinbody)
        {
            //convert position to be mc's position
            position -= (JOINPOS - this.visual.visual.origin) * this.size;
            this.joint = JointFactory.Instance.CreateRevoluteJoint(physics, joinbody, body, position + (JOINPOS - this.visual.visual.origin) * this.size);
            // The anchor as it was when attached is kept in initanchor.
            this.initanchor = this.joint.Anchor;
            this.ajoint = JointFactory.Instance.CreateAngleJoint(physics, joinbody, body);
        }

        #region IDamagable Members

        public bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
        {
            // While the Invuln timer is running, hits return false and deal no damage.
            if (this.timer.hasEnded((int)Timers.Invuln))
            {
                (this.parent as Mechacroc).hit(damage);
                // The invulnerability time is the timer's configured length times the damage; for
                // example 1000 ms at damage 0.5 gives 500 ms, with fractions truncated by the
                // cast.
                this.timer.start((int)Timers.Invuln, (long)(timer.getLength((int)Timers.Invuln) * damage));
                return true;
            }
            return false;
        }

        #endregion
    }
}
