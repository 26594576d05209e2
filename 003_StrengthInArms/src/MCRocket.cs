/*
 * Homing rocket that flies at constant speed and turns a little each frame toward the AI hive's
 * target scent. think writes a unit direction into the AI input state; update reads it back
 * through the controller, turns the rotation by at most TURNSPEED toward it and sets velocity
 * along the new heading. On touching a damagable body other than its parent or an MCWeakpoint, or
 * on being hit itself, it spawns the explosion prefab named in EXTRA and kills itself. save
 * returns null, so rockets are not stored with the level.
 */
using RenvoLix;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Pheremone_Engine;
using System;


namespace Strength_In_Arms
{
    public class MCRocket : Entity_Physic, IEcControlled_AI, IEcControlled , IDamagable
    {
        private const float DAMAGE = 0.1f;
        private const float SPEED = 0.5f;
        private const float TURNSPEED = 0.02f;
        private const float FORCE = 0.4f;
        private int idexplosion;

        private Ec_Animation animation;
        private EcControlled_AI controlled;
        private Ec_Light light;
        private Ec_Visual visual;
        public MCRocket(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            IsSensor = true;
            this.category = CollisionCategory.Cat5;
            this.collideswith = CollisionCategory.Cat5 | CollisionCategory.Cat6;
            this.body.IgnoreGravity = true;
            foreach (Geom geom in geoms)
            {
                geom.OnCollision += col;
            }
            this.animation = addComponent(new Ec_Animation(screen, prefab, null));
            this.controlled = addComponent(new EcControlled_AI(screen, prefab, this, screen.hive));
            this.light = addComponent(new Ec_Light(screen, prefab, this));
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
            this.light.syncAnimation(this.animation);
            this.visual.syncAnimation(this.animation);

            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");
            idexplosion = int.Parse(data[0]);
            // Launch heading is Pi radians, and the body moves along it at SPEED from creation.
            this.rotation = MathHelper.Pi;

            this.body.LinearVelocity = Helper.angleToVector2(this.rotation) * SPEED;
        }

        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            if (g2.Body.UserData is IDamagable && g2.Body.UserData != this.parent && !(g2.Body.UserData is MCWeakpoint))
            {
                // The push direction points from the rocket to the target; the rocket explodes
                // only when hit returns true.
                if (((IDamagable)g2.Body.UserData).hit(DAMAGE, FORCE, Helper.safeNormalize(g2.Body.Position - this.position), HitEffect.Stun))
                {
                    this.screen.addEntity<Entity>(this.idexplosion, this.position);
                    this.kill();
                }
            }
            return true;
        }

        public override bool update(long ms)
        {
            InputState input = this.controlled.getState();
            Vector2 move = new Vector2(input.getAnalogState(Input_Analog.PrimaryX), input.getAnalogState(Input_Analog.PrimaryY));

            // WrapAngle keeps the difference within -Pi to Pi so the rocket turns the short way:
            // heading 3.0 and target -3.0 give about 0.28 instead of -6.0, which the clamp then
            // cuts to 0.02.
            float turnangle = MathHelper.WrapAngle(Helper.vector2ToAngle(move) - this.rotation);
            this.rotation += MathHelper.Clamp(turnangle, -TURNSPEED, TURNSPEED);

            // Speed never changes; only the heading does.
            this.body.LinearVelocity = Helper.angleToVector2(this.rotation) * SPEED;

            return base.update(ms);
        }

        public override EntityState save()
        {
            return null;
        }

        public bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
        {
            this.screen.addEntity<Entity>(this.idexplosion, this.position);
            this.kill();
            return true;
        }

        public Ec_Controlled getControl()
        {
            return this.controlled;
        }
        public void owned(User user)
        {
        }
        public void disowned()
        {
        }

        /// <summary>
        /// Always returns a new empty state and leaves the passed input unchanged.
        /// </summary>
        public InputState syphonInput(ref InputState input)
        {
            return new InputState();
        }

        public void think(AILord hive, InputState state)
        {
            Vector2? direction = hive.directionToScent(this.position, new Scent(this.position, Scent.Smells.TARG, 1f));
            
            // With no direction from the hive, no analog values are written this tick.
            if (direction != null)
            {
                // Normalizing makes the analog values a unit vector whatever length the hive
                // returns.
                direction = Vector2.Normalize((Vector2)direction);
                state.setAnalogState(Input_Analog.PrimaryX, ((Vector2)direction).X);
                state.setAnalogState(Input_Analog.PrimaryY, ((Vector2)direction).Y);
            }
        }
    }
}
