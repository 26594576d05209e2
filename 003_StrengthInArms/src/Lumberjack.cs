/*
 * AI-driven enemy that charges sideways toward the target scent and swings a melee attack. think()
 * fills an InputState from the hive's scent offset, and update() turns that state into animation,
 * movement and the start of an attack. The attack is an AttackVolume sensor on the same body: it
 * is enabled when an attack starts and disabled when the Attack animation callback reports frame
 * -1, and the Act1 timer spaces attacks apart. The collision handler raises onground, and every
 * update clears it again.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using Pheremone_Engine;

namespace Strength_In_Arms
{
    public class Lumberjack : Creature, IEcControlled_AI, IEditable, IEcAnimation
    {
        const float DAMAGE = 0.3f;
        const float FORCE = 0.5f;

        const float SPEED = 0.0011f;
        const float MAXSPEED = 0.6f;
        const float AGRORANGEX = 500;
        const float AGRORANGEY = 300;

        const float WEAKNESS = 1.0f; //Percentage of output damage retained.

        int idcorpse;

        /// <summary>
        /// Once a Left or Right input sets charge, it stays true for this entity's life, so the
        /// lumberjack keeps running in its last direction even when idle.
        /// </summary>
        bool charge = false;

        protected bool onground;

        AttackVolume attackvolume;

        Ec_Animation animation;
        EcControlled_AI controlled;

        Ec_Light light;

        enum Sounds
        {
            Charge,
            Hit,
        }

        enum Timers
        {
            Invuln,
            Act1
        }

        public Lumberjack(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            category = CollisionCategory.Cat6;
            collideswith = CollisionCategory.Cat3 | CollisionCategory.Cat5;

            foreach (Geom g in geoms)
            {
                g.FrictionCoefficient = 1.0f;
            }

            foreach (Geom g in geoms)
            {
                g.OnCollision += new CollisionEventHandler(col);
            }

            animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, this));
            controlled = addComponent<EcControlled_AI>(new EcControlled_AI(screen, prefab, this, screen.hive));
            light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));

            light.syncAnimation(animation);

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            // EXTRA[0] is the prefab id of the corpse entity that death() spawns.
            idcorpse = int.Parse(extra[0]);

            // The sensor shares this body, size and sprite origin, so it covers the sprite and
            // moves with it.
            attackvolume = new AttackVolume(physics, body, size, visual.visual.origin, attack);

            visual.syncAnimation(animation);
        }

        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            if (g2.CollisionEnabled && g2.CollisionResponseEnabled && g2.CollisionGroup != 1)
            {//These are things that we want to collide with... just land
                foreach (Contact c in cl)
                {//On ground or within ramp threshold.
                    // Counts as ground when the contact normal points up from this geom's side and
                    // is nearly vertical.
                    if (c.Normal.Y * Helper.boolToPosNeg(g1.Id >= c.ContactId.Geom1Index && g1.Id >= c.ContactId.Geom2Index) < 0 && Math.Abs(c.Normal.X) < 0.3f)
                    {
                        onground = true;
                    }
                }
            }
            // Returning true lets the physics engine keep the contact, so this handler only
            // observes ground contacts.
            return true;
        }

        public bool attack(Geom g1, Geom g2, ContactList cl)
        {
            // Skips the parent entity's body and anything that cannot take damage. Knockback is
            // only horizontal: a target at x 120 struck from x 100 gets direction (1,0), and one
            // at the same x gets (0,0).
            if (g2.Body.UserData != parent && g2.Body.UserData is IDamagable)
            {
                ((IDamagable)g2.Body.UserData).hit(DAMAGE, FORCE, new
                    Vector2(Math.Sign(g2.Body.Position.X - position.X), 0), HitEffect.Knockback);
            }
            return true;
        }

        public override bool update(long ms)
        {
            InputState state = controlled.getState();
            //Update actions
            Boolean idle = true;

            if (state.getDigitalState(Input_Digital.Left) == Input_Digital_State.down)
            {
                direction = Direction.Left;
                animation.play("Run");
                idle = false;
                if (!charge)
                {
                    charge = true;
                    sound.play((int)Sounds.Charge);
                }
            }
            if (state.getDigitalState(Input_Digital.Right) == Input_Digital_State.down)
            {
                direction = Direction.Right;
                animation.play("Run");
                idle = false;
                if (!charge)
                {
                    charge = true;
                    sound.play((int)Sounds.Charge);
                }
            }
            // An attack starts only on the press edge of Mod2 and only after the Act1 timer has
            // run out. The volume then stays live until the Attack animation callback reports
            // frame -1.
            if (state.getDigitalState(Input_Digital.Mod2) == Input_Digital_State.press)
            {
                if (timer.hasEnded((int)Timers.Act1))
                {
                    attackvolume.enable();
                    animation.playSingle("Attack");
                    timer.start((int)Timers.Act1);
                }
            }
            if (idle)
            {
                animation.play("Idle");
            }

            if (charge)
            {
                if (direction == Direction.Left)
                {
                    move(ms, SPEED, MAXSPEED, -Vector2.UnitX);
                }
                else if (direction == Direction.Right)
                {
                    move(ms, SPEED, MAXSPEED, Vector2.UnitX);
                }
            }
            // Cleared here so that onground reflects only contacts reported after this update.
            onground = false;

            return base.update(ms);
        }

        public override void death()
        {
            animation.playSingle("DeathT");
            Lumberjack_dismount l = screen.addEntity<Lumberjack_dismount>(idcorpse, position);
            // The corpse keeps the horizontal motion and gains an upward kick equal to the current
            // speed. For example, a velocity of (3,4) has length 5 and becomes (3,-1).
            l.body.LinearVelocity = body.LinearVelocity - Vector2.UnitY * body.LinearVelocity.Length();
            body.LinearVelocity = Vector2.Zero;
            base.death();
        }

        public override bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
        {
            sound.play((int)Sounds.Hit);
            // WEAKNESS scales incoming damage before the base class applies it, so at 1.0 a hit of
            // 0.3 stays 0.3.
            return base.hit(damage * WEAKNESS, force, hitdirection, effect);
        }

        public void animationCallback(String id, float frame)
        {
            switch (id)
            {
                case "Attack":
                    {
                        // Only the callback with frame -1 switches the volume off, so other Attack
                        // frames leave it live.
                        if (frame == -1)
                        {
                            attackvolume.disable();
                        }
                        break;
                    }
                case "DeathT":
                    {
                        // Any DeathT callback removes the entity, whatever its frame.
                        kill();
                        break;
                    }
            }
        }

        #region IEcControlled_AI Members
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

        public InputState syphonInput(ref InputState input)
        {
            return new InputState();
        }


        public virtual void think(AILord hive, InputState state)
        {
            Vector2? attract = hive.directionToScent(position, new Scent(position, Scent.Smells.TARG, 1.0f));
            if (attract.HasValue)
            {
                // Left is held while the target is to the left and either a charge is already
                // under way or the target is within 500 horizontally and 300 vertically. For
                // example, an offset of (-400,100) starts a charge, while (-600,100) does not
                // until charge is set.
                state.setDigitalState(Input_Digital.Left, attract.Value.X < 0 && (charge || attract.Value.X > -AGRORANGEX 
                    && Math.Abs(attract.Value.Y) < AGRORANGEY));
                state.setDigitalState(Input_Digital.Right, attract.Value.X > 0 && (charge || attract.Value.X < AGRORANGEX 
                    && Math.Abs(attract.Value.Y) < AGRORANGEY));
                // Mod2 asks for an attack when the target is closer than twice the width, the
                // attack timer has ended and the entity is not dying.
                state.setDigitalState(Input_Digital.Mod2, attract.Value.Length() < size.X * 2 && timer.hasEnded((int)Timers.Act1) 
                    && !dying);
            }
        }

        #endregion

        #region IEditable Members

        void IEditable.kill()
        {
            kill();
        }

        float IEditable.distance
        {
            get { return distance; }
        }

        #endregion
    }
}
