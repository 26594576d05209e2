/*
 * Pooled flying minion owned by a MechabeeHive, driven by synthetic input rather than a user. init
 * links it to its hive and sibling bees and then parks it through suspend, which hands it back to
 * the hive's pool; reanimate brings it back at the hive, and the Death animation ends in suspend
 * again rather than destruction. Each frame think writes an InputState that update reads like a
 * controller: steer toward a wander point that the Flutter timer re-rolls near the hive, and
 * charge at the nearest TARG scent once it is in range. Contact damage is only dealt while the
 * Act1 timer is running.
 */
namespace Strength_In_Arms
{
    using System;
    using System.Collections.Generic;
    using RenvoLix;
    using static RenvoLix.Input;
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Collisions;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Pheremone_Engine;

    /// <summary>
    /// A small minion bee used by a MechabeeHive.
    /// </summary>
    public class Mechabee : Creature, IEcControlled_AI, IEcControlled, IEditable, IEcAnimation
    {
        #region Fields
        private const float AIMDIST = 100;
        private const float AGRORANGE = 400;
        /// <summary>
        /// Per-millisecond acceleration passed to move, capped at MAXSPEED along the steering
        /// direction.
        /// </summary>
        private const float SPEED = 0.001f;
        private const float MAXSPEED = 0.01f;
        private const float CHARGESPEED = 0.5f;
        private const float DAMAGE = 0.01f;
        private const float DEFENSE = 10;
        /// <summary>
        /// Radius of the random wander point around the hive.
        /// </summary>
        private const float MAXDISTANCE = 50;

        /// <summary>
        /// False while the bee sits in the hive's pool; update and col do nothing then.
        /// </summary>
        private bool alive;
        private MechabeeHive hive;
        private PointMode pointmode;
        private Vector2 target;
        private Vector2 targetpos;

        private Ec_Animation animation;
        private EcControlled_AI controlled;
        private Ec_Light light;

        private enum Sounds
        {
            Hit = 0

        }

        private enum Timers
        {
            Invuln = 0,
            Act1 = 1,
            Flutter = 2
        }
        #endregion

        #region Constructors
        public Mechabee(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // As a gravity-free sensor the bee floats and reports contacts without being pushed by
            // them; col below still runs on each contact.
            body.IgnoreGravity = true;
            IsSensor = true;
            category = CollisionCategory.Cat6;
            collideswith = CollisionCategory.Cat5 | CollisionCategory.Cat6;
            foreach (Geom g in geoms)
            {
                g.OnCollision += col;
            }
            animation = addComponent(new Ec_Animation(screen, prefab, this));
            controlled = addComponent(new EcControlled_AI(screen, prefab, this, screen.hive));
            light = addComponent(new Ec_Light(screen, prefab, this));
            light.syncAnimation(animation);
            timer.start((int)Timers.Flutter);
            visual.syncAnimation(animation);
        }
        #endregion

        /// <summary>
        /// Must be called after construction, with hive set before suspend runs, or suspend kills
        /// the bee.
        /// </summary>
        public void init(MechabeeHive hive, List<Mechabee> cobees)
        {
            this.hive = hive;
            // Turns off collisions between every geometry of this bee and every geometry of each
            // listed sibling, so a swarm can overlap.
            foreach (Mechabee m in cobees)
            {
                foreach (Geom g in geoms)
                {
                    foreach (Geom g2 in m.geoms)
                    {
                        g.IgnoreCollisionWith(g2);
                    }
                }
            }
            suspend();
        }

        /// <summary>
        /// Parks the bee at the hive with its body disabled and motion cleared, then returns it to
        /// the hive's pool; a bee without a hive is killed instead.
        /// </summary>
        public void suspend()
        {
            if (hive == null)
            {
                kill();
                return;
            }
            position = hive.position;
            body.Enabled = false;
            body.LinearVelocity = Vector2.Zero;
            alive = false;
            visual.hide();

            hive.pool(this);
        }

        /// <summary>
        /// Counterpart of suspend; health is reset to 1 on every reuse.
        /// </summary>
        public void reanimate()
        {
            body.Enabled = true;
            position = hive.position;
            health = 1;
            alive = true;
            visual.show();
        }

        /// <summary>
        /// Once the hive lets go, a bee that is still pooled could never be reanimated, so it is
        /// killed at once; an active bee keeps flying until its next suspend, which then kills it
        /// because hive is null.
        /// </summary>
        public void disconnect()
        {
            hive = null;
            if (!alive)
            {
                kill();
            }
        }

        /// <summary>
        /// Returning true leaves the contact to the physics engine in every case.
        /// </summary>
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            if (alive)
            {
                // Damages only IDamagable bodies other than bees and hives, and only while Act1
                // runs (during a charge or the stun after a hit) and the bee is not dying. The
                // push direction is the bee's own normalised velocity.
                if (!(g2.Body.UserData is Mechabee) && !(g2.Body.UserData is MechabeeHive) && g2.Body.UserData is IDamagable && ( !timer.hasEnded((int)Timers.Act1) && !animation.isPlaying("Death")))
                {
                    (g2.Body.UserData as IDamagable).hit(DAMAGE, 1, Helper.safeNormalize(body.LinearVelocity), HitEffect.None);
                }
            }
            return true;
        }

        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                case "Death":
                    suspend();
                    break;
            }
        }

        public override bool update(long ms)
        {
            if (alive)
            {
                InputState input = controlled.getState();
                bool idle = true;
                // Steering and charging are locked while Act1 runs, so a charge keeps its launch
                // velocity until the timer ends.
                if (timer.hasEnded((int) Timers.Act1))
                {
                    Vector2 r = new Vector2(input.getAnalogState(Input_Analog.SecondaryX), input.getAnalogState(Input_Analog.SecondaryY));
                    if (r.LengthSquared() > 0)
                    {
                        move(ms, SPEED, MAXSPEED, r);
                        animation.play("Run", "", false);
                        idle = false;
                    }
                    if (input.getDigitalState(Input_Digital.Mod2) == Input_Digital_State.press)
                    {
                        // Charges toward the target stored on the previous frame; target is
                        // refreshed further down.
                        body.LinearVelocity = Helper.safeNormalize(target - position) * CHARGESPEED;
                        timer.start((int) Timers.Act1);
                    }
                }
                if (idle)
                {
                    animation.play("Idle", "", false);
                }
                // In Point mode the target comes from pointer 1, which think fills with the scent
                // location; otherwise it lies AIMDIST ahead along the secondary stick.
                if (pointmode == PointMode.Point)
                {
                    target = input.getPoint(1);
                }
                else
                {
                    target = position+(AIMDIST*new Vector2(input.getAnalogState(Input_Analog.SecondaryX), input.getAnalogState(Input_Analog.SecondaryY)));
                }
                if (target.X < position.X)
                {
                    direction = Direction.Left;
                }
                else if (target.X > position.X)
                {
                    direction = Direction.Right;
                }
            }
            return base.update(ms);
        }

        public override EntityState save()
        {
            return null;
        }

        public override void death()
        {
            animation.playSingle("Death");
        }

        /// <summary>
        /// Ignored while Hit or Death is already playing, which gives a short immunity. Starting
        /// Act1 stops steering for its length and also makes col count contacts as damaging.
        /// </summary>
        public override bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
        {
            if (!animation.isPlaying("Hit") && !animation.isPlaying("Death"))
            {
                animation.playSingle("Hit");
                sound.play((int)Sounds.Hit);
                timer.start((int)Timers.Act1);
                // DEFENSE multiplies incoming damage, so a hit of 0.1 takes 1.0 health off the
                // bee.
                return base.hit(damage*DEFENSE, force, hitdirection, effect);
            }
            return false;
        }

        public Ec_Controlled getControl()
        {
            return controlled;
        }

        public void owned(User user)
        {
            pointmode = user.input.pointmode;
        }

        public void disowned()
        {
        }

        /// <summary>
        /// The bee yields an empty state to any possessing controller.
        /// </summary>
        public InputState syphonInput(ref InputState input)
        {
            return new InputState();
        }

        /// <summary>
        /// Fills the same input channels a player would: secondary stick toward the wander point,
        /// pointer 1 at the scent, and Mod2 as the charge trigger. The hive parameter here is the
        /// AILord, not the field.
        /// </summary>
        public void think(AILord hive, InputState state)
        {
            Vector2 r = Helper.safeNormalize(targetpos - position);
            state.setAnalogState(Input_Analog.SecondaryX, r.X);
            state.setAnalogState(Input_Analog.SecondaryY, r.Y);
            // When the AI has no TARG scent to follow, d is null and the pointer and Mod2 are left
            // untouched.
            Nullable<Vector2> d = hive.directionToScent(position, new Scent(position, Scent.Smells.TARG, 1));
            if (d.HasValue)
            {
                state.setPoint(position + d.Value, 1);
                // Mod2 is held only if the scent is under 400 units away, no charge or stun is
                // running, and the bee is active.
                state.setDigitalState(Input_Digital.Mod2, d.Value.Length() < AGRORANGE && timer.hasEnded((int)Timers.Act1) && alive);
            }
        }

        public override void timerCallback(int idtimer)
        {
            switch (idtimer)
            {
                case (int)Timers.Flutter:
                    // Picks a uniform angle and a distance up to 50 from the hive, e.g. angle 0
                    // and length 30 gives hive.position + (30, 0).
                    float angle = Helper.getRandom() * MathHelper.TwoPi;
                    float length = Helper.getRandom() * MAXDISTANCE;
                    if (hive!=null)
                    {
                        targetpos = hive.position + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * length;
                    }
                    // Restarts itself so the wander point keeps changing for the bee's whole life,
                    // including while pooled.
                    timer.start((int)Timers.Flutter);
                    break;
            }
        }

        void IEditable.kill()
        {
            base.kill();
        }

        float IEditable.distance
        {
            get { return base.distance; }
        }

    }
}
