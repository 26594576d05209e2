/*
 * Base for physics creatures that have health plus sound, timer and visual components, with a
 * fixed-angle joint keeping the body upright. hit subtracts health unless the creature is dying or
 * still invulnerable. A lethal hit calls the overridable death; any other hit starts an
 * invulnerability window, flashes the sprite and may knock the body back. move accelerates the
 * body each frame under a speed cap.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;

namespace Strength_In_Arms
{
	public class Creature : Entity_Physic, IDamagable, IEcTimer
	{
		protected Ec_Sound sound;
		protected Ec_Timer timer;
		protected Ec_Visual visual;

		protected float health;

		protected bool dying = false;

		FixedAngleJoint upright;

		public Creature(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			health = 1;

			upright = JointFactory.Instance.CreateFixedAngleJoint(screen.physics, body);

			sound = addComponent<Ec_Sound>(new Ec_Sound(screen, prefab, this));
			timer = addComponent<Ec_Timer>(new Ec_Timer(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}

		public virtual void death()
		{
			dying = true;
		}

		public void move(long ms, float movespeed, float maxmovespeed, Vector2 movedirection)
		{
			movedirection = Helper.safeNormalize(movedirection);
			body.LinearVelocity += movedirection * movespeed * ms;
			// The cap is applied per axis, so a diagonal speed can reach about 1.41 times
			// maxmovespeed.
			body.LinearVelocity = Vector2.Clamp(body.LinearVelocity, new Vector2(-maxmovespeed), new Vector2(maxmovespeed));
		}

		public virtual bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
		{
			if (!dying && timer.hasEnded((int)Timers.Invuln))
			{
				health -= damage;

				if (health <= 0)
				{
					death();
				}
				else
				{
					// The invulnerability window scales with damage, e.g. a timer length of 1000
					// ms and damage 0.25 give 250 ms of invulnerability and flashing.
					long invuln = (long)(timer.getLength((int)Timers.Invuln) * damage);

					timer.start((int)Timers.Invuln, invuln);
					visual.visual.setFlash(invuln);
					if ((effect & HitEffect.Knockback) == HitEffect.Knockback)
					{
						body.LinearVelocity += force * hitdirection;
					}
				}
			}

			return true;
		}

		enum Timers
		{
			Invuln
		}

		public virtual void timerCallback(int idtimer)
		{ }
	}
}
