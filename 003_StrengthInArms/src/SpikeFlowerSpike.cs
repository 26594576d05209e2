/*
 * A spike projectile: a gravity-free sensor in Cat5 that collides with Cat6 and dies when its
 * Death timer ends. init sets its facing and launch velocity. col damages IDamagable bodies other
 * than the owner. The spike is removed when that damage is accepted or when it touches a geometry
 * that is not a sensor. setColor tints both the sprite and its light.
 */
using System;
using Microsoft.Xna.Framework;
using RenvoLix;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;

namespace Strength_In_Arms
{
    public class SpikeFlowerSpike: Entity_Physic, IEcTimer
    {
        private enum Timers
        {
            Death
        }

        private const float DAMAGE = .1f;

        /// <summary>
        /// The speed works out to 0.2, applied to the unit direction in init.
        /// </summary>
        private const float SPIKESPEED = 200 / 1000f;

        private Entity owner;

        private Ec_Light light;
        private Ec_Timer timer;
        private Ec_Visual visual;
        public SpikeFlowerSpike(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.IsSensor = true;
            this.category = CollisionCategory.Cat5;
            this.collideswith = CollisionCategory.Cat6;
            this.body.IgnoreGravity = true;
            foreach (Geom g in this.geoms)
            {
                // Each geometry reports its contacts to col.
                g.OnCollision += col;
            }

            this.light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
            this.timer = addComponent<Ec_Timer>(new Ec_Timer(screen, prefab, this));
            this.visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
            // The lifetime timer starts at creation, so every spike dies even if it never hits
            // anything.
            timer.start((int)Timers.Death);
        }

        /// <summary>
        /// Sets the rotation and launches the spike in that direction
        /// </summary>
        /// <param name="rotation"></param>
        public void init(float rotation)
        {
            // The sprite is turned an extra quarter turn, while the velocity uses the angle as
            // given; for example, rotation 0 gives velocity (0.2, 0) and a sprite rotation of π/2.
            this.rotation = rotation + MathHelper.PiOver2;
            this.body.LinearVelocity = new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation)) * SPIKESPEED;
        }

        public void setOwner(Entity owner)
        {
            this.owner = owner;
        }

        public void timerCallback(int idtimer)
        {
            switch (idtimer)
            {
                case (int)Timers.Death:
                    this.kill();
                    break;
            }
        }

        public void setColor(Color color)
        {
            this.visual.visual.color = color;
            this.light.setColor(color);
        }

        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            // Contacts with the owner's body are ignored; until setOwner is called, owner is null.
            if (g2.Body.UserData != owner)
            {
                if (g2.Body.UserData is IDamagable)
                {
                    // The spike dies only if the target accepts the hit. A refused hit, such as
                    // one during invulnerability, lets it continue unless the geometry is solid.
                    if ((g2.Body.UserData as IDamagable).hit(DAMAGE, 1f, Helper.safeNormalize(body.LinearVelocity), HitEffect.None))
                    {
                        this.kill();
                        return true;
                    }
                }
                // Any solid, non-sensor geometry also destroys the spike, whether or not it can be
                // damaged.
                if (!g2.IsSensor)
                {
                    this.kill();
                    return true;
                }
            }
            // Every contact returns true, whether or not the spike hit.
            return true;
        }
    }
}
