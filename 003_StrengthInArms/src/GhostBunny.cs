/*
 * A floating enemy that an AI component steers through the same InputState a player would fill.
 * think writes movement, an aim point and the Act1 attack button; update reads them to move, face,
 * and start the Attack animation. A repeating Flutter timer picks a random waypoint near the
 * parent for idle wandering. While the Attack animation runs, animationCallback switches an attack
 * volume on and off, and the volume calls attack on contact. Incoming hits are multiplied by
 * WEAKNESS. Death plays an animation, and the entity is only removed when that animation reports
 * back.
 */
using System;
using System.Linq;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using RenvoLix;
using Strength_In_Arms;
using Pheremone_Engine;

namespace Strength_In_Arms
{
    /// <summary>
    /// A ghost bunny:
    /// Basically a small floater
    /// Has a small attack as well
    /// </summary>
    class GhostBunny: Creature, IEcControlled_AI, IEcControlled, IEditable, IEcAnimation
    {
        //Constants
        private enum Timers
        {
            Invuln, //time it takes to recover from a hit
            Act1,   //time it takes to finish attack
            Flutter, //time it takes to flutter a new waypoint
        }

        private enum Sounds
        { 
            Hit,
            Attack
        }

        /// <summary>
        /// Damage dealt to each IDamagable the attack volume touches.
        /// </summary>
        private const float DAMAGE = 0.1f;
        /// <summary>
        /// Radius passed to the hive when it resolves a chase direction.
        /// </summary>
        private const float AGRORANGE = 500f;
        /// <summary>
        /// The attack button is only pressed when the vector to the target is shorter than this.
        /// </summary>
        private const float ATTACKRANGE = 50f;
        /// <summary>
        /// SPEED and MAXSPEED are passed on to Creature.move as acceleration and cap.
        /// </summary>
        private const float SPEED = .0004f;
        private const float MAXSPEED = .3f;
        /// <summary>
        /// Multiplier on incoming damage: a hit of 0.1 becomes 0.5.
        /// </summary>
        private const float WEAKNESS = 5f;
        /// <summary>
        /// Largest distance a waypoint can lie from the parent entity.
        /// </summary>
        private const float MAXDISTANCE = 100f;

        //Components
        private Vector2 targetpos;
        private AttackVolume attackvolume;
        private Ec_Animation animation;
        private EcControlled_AI controlled;
        private Ec_Light light;

        public GhostBunny(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // Gravity is ignored so the bunny floats instead of falling.
            body.IgnoreGravity = true;
            // The bunny sits in Cat6 and collides only with Cat5.
            category = CollisionCategory.Cat6;
            collideswith = CollisionCategory.Cat5;
            animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, this));
            controlled = addComponent<EcControlled_AI>(new EcControlled_AI(screen, prefab, this, screen.hive));
            light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
            // The light is synced to the animation, as the visual is below.
            light.syncAnimation(animation);

            // The attack volume is built from the body, size and visual origin, with attack as its
            // contact callback; animationCallback turns it on and off.
            this.attackvolume = new AttackVolume(physics, body, size, this.visual.visual.origin, attack);
            // The first waypoint is chosen only when this timer ends; until then targetpos keeps
            // its default of Vector2.Zero.
            timer.start((int)Timers.Flutter);
            visual.syncAnimation(animation);
        }

        public override void death()
        {
            // The Death animation starts here; kill is called later from animationCallback when
            // that animation reports "Death".
            animation.playSingle("Death");
            base.death();
        }

        /// <summary>
        /// Attack callback
        /// </summary>
        /// <param name="g1"></param>
        /// <param name="g2"></param>
        /// <param name="cl"></param>
        /// <returns></returns>
        public bool attack(Geom g1, Geom g2, ContactList cl)
        {
            // Bodies belonging to the parent entity are never damaged. The hit direction points
            // from the bunny to the victim, and true is returned in every case.
            if (g2.Body.UserData != parent)
            {
                if (g2.Body.UserData is IDamagable)
                {
                    (g2.Body.UserData as IDamagable).hit(DAMAGE, 1f, Helper.safeNormalize(g2.Body.Position - position), HitEffect.None);
                }
            }
            return true;
        }

        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                case "Attack":
                    // Frames 0 and above enable the volume and -1 disables it; other negative
                    // values change nothing.
                    if (frame >= 0)
                    {
                        this.attackvolume.enable();
                    }
                    else if (frame == -1f)
                    {
                        this.attackvolume.disable();
                    }
                    break;
                case "Death":
                    this.kill();
                    break;
            }
        }

        public override bool update(long ms)
        {
            // The state comes from the AI component, which filled it in think.
            InputState state = this.getControl().getState();
            bool idle = true; //Other wise play idle animation
            Vector2 move = new Vector2(state.getAnalogState(Input_Analog.PrimaryX), state.getAnalogState(Input_Analog.PrimaryY));
            // Any non-zero stick input moves the bunny and plays Run; with none, idle stays true
            // and Idle plays.
            if (move.LengthSquared() > 0f)
            {
                this.move(ms, SPEED, MAXSPEED, move);
                animation.play("Run");
                idle = false;
            }
            if (state.getDigitalState(Input_Digital.Act1) == Input_Digital_State.press)
            {
                // A new attack starts only if one is not already playing. Starting the Act1 timer
                // makes think wait for it to end before pressing attack again.
                if (!animation.isPlaying("Attack"))
                {
                    animation.playSingle("Attack");
                    sound.play((int)Sounds.Attack);
                    this.timer.start((int)Timers.Act1);
                }
            }
            if (idle)
            {
                animation.play("Idle");
            }
            // The aim point decides facing; when its X equals the bunny's, the previous direction
            // is kept.
            Vector2 aim = state.getPoint(1f);
            if (aim.X < position.X)
            {
                direction = Direction.Left;
            }
            else if (aim.X > position.X)
            {
                direction = Direction.Right;
            }
            return base.update(ms);
        }

        #region IEcControlled Members

        public Ec_Controlled getControl()
        {
            return controlled;
        }

        public void owned(User user)
        {
        }

        public void disowned()
        {
        }

        #endregion

        #region IEcControlled_AI Members
        /// <summary>
        /// We don't accept external input
        /// Turn everything back at the source
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public InputState syphonInput(ref InputState input)
        {
            // A fresh, empty InputState is returned, so no input is passed through.
            return new InputState();
        }

        public void think(AILord hive, InputState state)
        {
            Vector2 directiontowaypoint = Helper.safeNormalize(targetpos - position);
            // toplayer is null when the hive returns no direction to a target scent.
            Vector2? toplayer = hive.directionToScent(position, new Scent(position, Scent.Smells.TARG, 1f));
            Vector2 direction = hive.resolve(position, AGRORANGE, new Scent[] { new Scent(position, Scent.Smells.TARG, 1f) });
            // A resolved direction shorter than 0.5 means no strong pull, so the bunny wanders to
            // its waypoint; for example (0.3, 0.3) has length about 0.42 and still wanders.
            if (direction.Length() < .5f)
            {
                state.setAnalogState(Input_Analog.PrimaryX, directiontowaypoint.X);
                state.setAnalogState(Input_Analog.PrimaryY, directiontowaypoint.Y);
                state.setPoint(targetpos, 1f);
            }
            else
            {
                state.setAnalogState(Input_Analog.PrimaryX, direction.X);
                state.setAnalogState(Input_Analog.PrimaryY, direction.Y);
                state.setPoint(position + direction, 1f);
            }
            if (toplayer != null)
            {
                // Act1 is pressed only when the target is within ATTACKRANGE and the Act1 cooldown
                // has ended; when toplayer is null the digital state is left as it was.
                state.setDigitalState(Input_Digital.Act1, toplayer.Value.Length() < ATTACKRANGE && timer.hasEnded((int)Timers.Act1));
            }
        }

        #endregion

        /// <summary>
        /// Time to flutter towards a new waypoint
        /// </summary>
        /// <param name="idtimer"></param>
        public override void timerCallback(int idtimer)
        {
            switch (idtimer)
            {
                case (int)Timers.Flutter:
                    // For example, random values 0.25 and 0.5 give an angle of π/2 and a distance
                    // of 50, placing the waypoint 50 units along +Y from the parent.
                    float angle = Helper.getRandom() * MathHelper.TwoPi;
                    float distance = Helper.getRandom() * MAXDISTANCE;
                    targetpos = this.parent.position + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * distance;
                    // The timer restarts itself, so a new waypoint is picked each time it runs
                    // out.
                    timer.start((int)Timers.Flutter);
                    break;
            }
        }

        /// <summary>
        /// On hit override we play the hit animation and take extra damage
        /// </summary>
        /// <param name="damage"></param>
        /// <param name="force"></param>
        /// <param name="hitdirection"></param>
        /// <param name="effect"></param>
        /// <returns></returns>
        public override bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
        {
            // Hits are ignored and false is returned while Hit or Death is playing, which gives
            // invulnerability for the length of the Hit animation. A hit also restarts Act1, so
            // the bunny cannot attack right after being struck.
            if (!animation.isPlaying("Hit") && !animation.isPlaying("Death"))
            {
                this.sound.play((int)Sounds.Hit);
                animation.playSingle("Hit");
                timer.start((int)Timers.Act1);
                return base.hit(damage * WEAKNESS, force, hitdirection, effect);
            }
            return false;
        }

        #region IEditable Members

        /// <summary>
        /// Explicit IEditable members forward to the base entity.
        /// </summary>
        void IEditable.kill()
        {
            base.kill();
        }

        float IEditable.distance
        {
            get { return base.distance; }
        }

        #endregion
    }
}
