/*
 * A glowing projectile that flies straight, hurts what it meets and leaves an explosion wherever
 * it ends. It is a gravity-free sensor in Cat5 that collides with Cat3 and Cat6, and its death
 * timer starts at construction, so it also explodes if it hits nothing. The creator calls init to
 * set velocity, colour and power, and setOwner so the shooter is skipped. Power scales its size,
 * damage and force, and is passed to the explosion.
 */
using System;

namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Collisions;

    public class PowerBladeProjectile : Entity_Physic, IEcTimer
    {
        const float DAMAGE = 0.1f;
        const float FORCE = 0.5f;

        private Entity owner;

        private Ec_Light light;
        private Ec_Timer timer;
        private Ec_Visual visual;

        /// <summary>
        /// Prefab id of the explosion spawned on death, read from the first EXTRA field.
        /// </summary>
        int idexplosion;
        /// <summary>
        /// Stays 0 until init runs, so any hit before that deals no damage or force.
        /// </summary>
        float power;

        enum Timers
        {
            Death
        }

        public PowerBladeProjectile(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            body.IgnoreGravity = true;
            category = CollisionCategory.Cat5;
            collideswith = CollisionCategory.Cat3 | CollisionCategory.Cat6;
            IsSensor = true;

            foreach (Geom g in geoms)
            {
                g.OnCollision += col;
            }

            light = addComponent(new Ec_Light(screen, prefab, this));
            timer = addComponent(new Ec_Timer(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            idexplosion = int.Parse(extra[0]);

            timer.start((int)Timers.Death);
        }

        /// <summary>
        /// Spawns the explosion at the current position with this projectile's colour and power.
        /// </summary>
        private void explode()
        {
            PowerBladeExplosion explosion = screen.addEntity<PowerBladeExplosion>(idexplosion, position);
            explosion.init(visual.visual.color, power);
        }

        public void init(Vector2 velocity, Color color, float power)
        {
            body.LinearVelocity = velocity;
            // The sprite is turned a quarter turn from the direction of travel.
            body.Rotation = Helper.vector2ToAngle(body.LinearVelocity) + MathHelper.PiOver2;
            this.power = power;

            size *= power;
            visual.visual.color = color;
            light.setColor(color);
        }

        /// <summary>
        /// If no owner is set, it stays null and bodies whose UserData is null are skipped as the
        /// owner.
        /// </summary>
        public void setOwner(Entity owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Always returns true; it is a sensor, so contacts never push anything. A damagable that
        /// accepts the hit ends the projectile. If the hit is refused, or the body is not
        /// damagable, the projectile still ends on any geometry with collision response enabled,
        /// and passes through the rest.
        /// </summary>
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            if (g2.Body.UserData != owner)
            {
                if (g2.Body.UserData is IDamagable)
                {
                    // With power 2 the hit deals 0.2 damage and 1.0 force along the direction of
                    // flight.
                    if ((g2.Body.UserData as IDamagable).hit(DAMAGE * power, FORCE * power, Helper.safeNormalize(body.LinearVelocity), HitEffect.Knockback))
                    {
                        explode();
                        kill();
                        return true;
                    }
                }

                if (g2.CollisionResponseEnabled)
                {
                    explode();
                    kill();
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Only the Death timer is handled; it ends the projectile with an explosion as if it had
        /// hit.
        /// </summary>
        public void timerCallback(int idtimer)
        {
            switch (idtimer)
            {
                case (int)Timers.Death:
                    explode();
                    kill();
                    return;
            }
        }
    }
}
