/*
 * Short-lived flame that floats without gravity as a sensor. It moves in a straight line at the
 * velocity set by setMotion and plays "Burn" once. When that animation's callback arrives, it
 * kills itself. While alive, it deals 0.01 damage without knockback to damageable bodies it
 * touches, except its parent, MCWeakpoint and MCRocket. save returns null, so no state is produced
 * for it.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace Strength_In_Arms
{
	class MCFlame : Entity_Physic, IEcAnimation
	{
		private Ec_Animation animation;
		private Ec_Visual visual;
		private Ec_Light light;

		private const float DAMAGE = 0.01f;

		Vector2 speed;

		public MCFlame(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			IsSensor = true;
			category = FarseerGames.FarseerPhysics.CollisionCategory.Cat5;
			collideswith = FarseerGames.FarseerPhysics.CollisionCategory.Cat6;
			body.IgnoreGravity = true;

			foreach (Geom g in geoms)
			{
				g.OnCollision += col;
			}

			animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, this));
			light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

			light.syncAnimation(animation);
			visual.syncAnimation(animation);

			animation.playSingle("Burn");
		}

		public bool col(Geom g1, Geom g2, ContactList cl)
		{
			if (g2.Body.UserData is IDamagable && g2.Body.UserData != parent && !(g2.Body.UserData is MCWeakpoint) && !(g2.Body.UserData is MCRocket))
			{
				(g2.Body.UserData as IDamagable).hit(DAMAGE, 1f, Helper.safeNormalize(g2.Body.Position - position), HitEffect.None);
			}

			return true;
		}

		public void setMotion(float rotation)
		{
			this.rotation = rotation;
			// The negative factor sends the flame opposite its rotation. Speed is (random + 0.1) *
			// 0.5 per ms, e.g. a random of 0.5 gives 0.3.
			speed = new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation)) * ((Helper.getRandom() + 0.1f) * -0.5f);
		}

		public void animationCallback(string id, float frame)
		{
			switch (id)
			{
				case "Burn":
					kill();
					break;
				default:
					break;
			}
		}

		public override bool update(long ms)
		{
			// Velocity is in units per ms and is added straight to position rather than through
			// the body.
			position += speed * ms;

			return base.update(ms);
		}

		public override EntityState save()
		{
			return null;
		}
	}
}
