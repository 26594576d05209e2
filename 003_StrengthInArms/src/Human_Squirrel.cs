/*
 * Defines several entities built from engine components: a static, AI-driven Squirrel that lobs
 * Grenades, a BugBase that carries a Bug subentity, the Grenade projectile, a Balloon item that
 * slows a falling holder, and a PowerBladeExplosion effect that removes itself. Each constructor
 * reads its prefab data from PrefabManager and attaches components with addComponent before
 * linking them. An attack goes from think or user input into update, which starts the Attack
 * animation; the animation component, given the Squirrel as owner, reports back through
 * animationCallback, which solves a launch velocity and spawns a Grenade tagged with its thrower.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using RenvoLix;
using static RenvoLix.Input;
using Pheremone_Engine;

namespace Strength_In_Arms
{
    /// <summary>
    /// Stationary enemy whose only action is throwing grenades at a point taken from its
    /// controller's input state.
    /// </summary>
    public class Squirrel : Creature, IEcControlled_AI, IEditable, IEcAnimation
    {
        /// <summary>
        /// Distance in world units below which think presses the attack button; compared against
        /// the length of the scent direction vector.
        /// </summary>
        const float ATTACKRANGE = 500;
        /// <summary>
        /// Scale applied to the secondary analog stick in Scroll point mode, so a full deflection
        /// aims 100 units from the body.
        /// </summary>
        const float AIMDIST = 100;
        /// <summary>
        /// Multiplies incoming damage before it reaches the base class, so a hit of 3 becomes 30.
        /// </summary>
        const float DEFENSE = 10;
        /// <summary>
        /// Fixed launch speed; its square is split between the squared horizontal and vertical
        /// velocity parts in animationCallback.
        /// </summary>
        const float THROWFORCE = 0.8f;

        /// <summary>
        /// Prefab id of the projectile, read from the first EXTRA field; int.Parse throws if that
        /// field is not an integer.
        /// </summary>
        int idprojectile;
        /// <summary>
        /// Set by col during a physics step when a contact points the right way, and cleared at the
        /// end of each update.
        /// </summary>
        protected bool onground;

        PointMode pointmode;
        Vector2 target;

        Ec_Animation animation;
        EcControlled_AI controlled;
        Ec_Light light;

        public Squirrel(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // The body does not move under physics, but its geoms still raise collision events.
            body.IsStatic = true;

            category = CollisionCategory.Cat6;
            // Category 3 is the platform category and 5 is the grenade category, so squirrels can
            // be struck by other grenades.
            collideswith = CollisionCategory.Cat3 | CollisionCategory.Cat5;

            foreach (Geom g in geoms)
            {
                g.OnCollision += new CollisionEventHandler(col);
            }

            animation = addComponent(new Ec_Animation(screen, prefab, this));
            controlled = addComponent(new EcControlled_AI(screen, prefab, this, screen.hive));
            light = addComponent(new Ec_Light(screen, prefab, this));

            // Light and visual both follow the animation's frames; the visual is presumably
            // created by the Creature base.
            light.syncAnimation(animation);

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            idprojectile = int.Parse(extra[0]);

            visual.syncAnimation(animation);	
        }

        #region collision functions
        /// <summary>
        /// Flags onground for any contact whose normal, after orienting it to this geom, points up
        /// (negative Y) and is nearly vertical, with less than 0.3 horizontal component; disabled,
        /// non-responding or group 1 geoms are ignored.
        /// </summary>
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            if (g2.CollisionEnabled && g2.CollisionResponseEnabled && g2.CollisionGroup != 1)
            {
                foreach (Contact c in cl)
                {
                    // When this geom's id is not below both contact indices it is treated as the
                    // second geom, and boolToPosNeg flips the normal's sign so it is read from
                    // this geom's side.
                    float dy = c.Normal.Y * Helper.boolToPosNeg(g1.Id >= c.ContactId.Geom1Index && g1.Id >= c.ContactId.Geom2Index);
                    if (dy < 0 && (Math.Abs(c.Normal.X) < .3))
                    {
                        onground = true;
                    }
                }
            }
            // Always true, so the physics engine resolves every contact normally.
            return true;
        }
        #endregion

        /// <summary>
        /// Called by the animation component; the Attack branch runs on any non-negative frame, and
        /// Death removes the entity once that animation reports.
        /// </summary>
        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                case "Attack":
                    if (frame >= 0)
                    {
                        Vector2 rel = target - position;
                        if (rel.X != 0)
                        {
                            // Solves for x = vx² and y = vy² with x + y = THROWFORCE², as the
                            // quadratic quadratic·x² + linear·x + constant = 0 built from the
                            // target offset and the 0.001 factor.
                            float linear = -rel.Y * .001f - THROWFORCE * THROWFORCE;
                            float constant = .001f * .001f * rel.X * rel.X / 4;
                            float quadratic = rel.Y * rel.Y / (rel.X * rel.X) + 1;
                            float discriminant = linear * linear - 4 * quadratic * constant;
                            // No real root means the target cannot be reached at this launch
                            // speed, so nothing is thrown.
                            if (discriminant >= 0)
                            {
                                // The smaller root gives the smaller horizontal part, that is, the
                                // steep lob: for rel = (100, 0), linear = −0.64, constant =
                                // 0.0025, quadratic = 1, x ≈ 0.0039, y ≈ 0.636, so the velocity is
                                // about (0.063, −0.798).
                                float x = (-linear - (float)Math.Sqrt(discriminant)) / (2 * quadratic);
                                float y = THROWFORCE * THROWFORCE - x;
                                // Rejects negative squared components, which have no real
                                // velocity.
                                if (x >= 0 && y >= 0)
                                {
                                    float dx = (float)Math.Sqrt(x);
                                    float dy = (float)Math.Sqrt(y);

                                    Grenade p = screen.addEntity<Grenade>(idprojectile, position);
                                    // Must be set before the grenade collides, because Grenade.col
                                    // skips only geoms whose body belongs to this owner.
                                    p.setOwner(this);
                                    // Horizontal sign follows the facing that update set from the
                                    // target; negative Y launches upward.
                                    p.body.LinearVelocity = new Vector2(dx * Helper.flipfactor(direction), -dy);
                                }
                            }
                        }
                    }
                    break;

                case "Death":
                    kill();
                    break;
            }
        }

        #region update methods
        /// <summary>
        /// Turns the controller's input state into an attack, an aim point and a facing, then
        /// clears onground before the base update.
        /// </summary>
        public override bool update(long ms)
        {
            InputState state = controlled.getState();

            if (state.getDigitalState(Input_Digital.Mod2) == Input_Digital_State.down)
            {
                // The Act1 timer gates repeated attacks and is also restarted by hit, so taking
                // damage delays the next throw.
                if (!animation.isPlaying("Attack") && timer.hasEnded((int)Timers.Act1))
                {
                    animation.playSingle("Attack");
                    timer.start((int)Timers.Act1);
                }
            }
            
            animation.play("Idle");

            // In Scroll mode the aim is an offset from the body; otherwise it is point 1, the slot
            // think writes for AI control.
            if (pointmode == PointMode.Scroll)
                target = position + AIMDIST * new Vector2(state.getAnalogState(Input_Analog.SecondaryX),
                                                          state.getAnalogState(Input_Analog.SecondaryY));
            else
                target = state.getPoint(1);

            // Facing is left unchanged when the target is exactly level in X.
            if (target.X < position.X)
                direction = Direction.Left;
            else if (target.X > position.X)
                direction = Direction.Right;

            onground = false;

            return base.update(ms);
        }
        #endregion

        #region IEcControlled members

        public Ec_Controlled getControl()
        {
            return controlled;
        }
        /// <summary>
        /// A null user keeps the previous point mode.
        /// </summary>
        public void owned(User user)
        {
            if (user != null)
            {
                pointmode = user.input.pointmode;
            }
        }
        public void disowned()
        {
        }
        /// <summary>
        /// Returns a new empty state and leaves the passed input untouched.
        /// </summary>
        public InputState syphonInput(ref InputState input)
        {
            return new InputState();
        }

        /// <summary>
        /// AI step: follows the TARG scent from the current position, aims at position plus that
        /// direction, and holds the attack button only when in range and the Act1 timer has ended.
        /// </summary>
        public virtual void think(AILord hive, InputState state)
        {
            Vector2? dir = hive.directionToScent(position, new Scent(position, Scent.Smells.TARG, 1));
            if (dir != null)
            {
                state.setPoint(position + (Vector2)dir, 1);
                state.setDigitalState(Input_Digital.Mod2, dir.Value.Length() < ATTACKRANGE && !animation.isPlaying("Attack") && timer.hasEnded((int)Timers.Act1));
            }
        }
        #endregion

        #region IEcDamagable members

        public override void death()
        {
            // The Death animation's callback later calls kill, so the body stays until the
            // animation ends.
            animation.playSingle("Death");
            base.death();
        }
        /// <summary>
        /// Ignores hits while Hit or Death is playing and returns false; otherwise plays the hit
        /// sound, restarts Act1, and forwards ten times the damage.
        /// </summary>
        public override bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
        {
            if (!animation.isPlaying("Hit") && !animation.isPlaying("Death"))
            {
                sound.play((int)Sounds.Hit);
                timer.start((int)Timers.Act1);
                return base.hit(damage * DEFENSE, force, hitdirection, effect);
            }
            return false;
        }

        /// <summary>
        /// Indices into the timer component; the Squirrel uses Act1 as its attack cooldown.
        /// </summary>
        enum Timers
        {
            Invuln,
            Act1
        }

        enum Sounds
        {
            Hit
        }
        #endregion

        #region IEditable members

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

    /// <summary>
    /// Editor-side holder that spawns a Bug subentity from its EXTRA prefab id and keeps its own
    /// visual hidden.
    /// </summary>
    public class BugBase : Entity, IEcHandles
    {
        Bug bug;

        Ec_Animation animation;
        Ec_Handle handle;
        Ec_Subentities subentities;
        Ec_Visual visual;

        public BugBase(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            animation = addComponent(new Ec_Animation(screen, prefab, null));
            handle = addComponent(new Ec_Handle(screen, prefab, this));
            subentities = addComponent(new Ec_Subentities(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            visual.syncAnimation(animation);

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            
            bug = subentities.addSubentity<Bug>(int.Parse(extra[0]), Vector2.Zero);

            visual.hide();
        }

        #region handle methods
        /// <summary>
        /// Moves the base to the dragged handle point while putting the Bug back at its previous
        /// position, so dragging the base does not carry the Bug along.
        /// </summary>
        public void handleCallback(int index, ref Vector2 point)
        {
            Vector2 bugpos = bug.position;
            position = point;
            bug.position = bugpos;
        }
        #endregion

        #region IEcHandles members

        void IEcHandles.kill()
        {
            base.kill();
        }
        #endregion
    }

    /// <summary>
    /// Thrown projectile that spins as it flies and spawns its explosion prefab either when its
    /// Death timer ends or on first contact with a body other than its owner.
    /// </summary>
    public class Grenade : Entity_Physic, IEcTimer
    {
        const float ROTATIONSPEED = 0.3f;

        int idexplosion;

        Entity owner;

        Ec_Light light;
        Ec_Sound sound;
        Ec_Timer timer;
        Ec_Visual visual;

        public Grenade(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // As a sensor it reports contacts without a physical response, so it passes through
            // what it hits.
            IsSensor = true;

            category = CollisionCategory.Cat5;
            // Hits platforms (Cat3) and squirrels (Cat6).
            collideswith = CollisionCategory.Cat3 | CollisionCategory.Cat6;

            foreach (Geom g in geoms)
            {
                g.OnCollision += new CollisionEventHandler(col);
            }

            light = addComponent(new Ec_Light(screen, prefab, this));
            sound = addComponent(new Ec_Sound(screen, prefab, this));
            timer = addComponent(new Ec_Timer(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            idexplosion = int.Parse(extra[0]);

            sound.play((int)Sounds.Whistle);
            // Starts the fuse at spawn; timerCallback handles its end.
            timer.start((int)Timers.Death);
        }

        void explode()
        {
            screen.addEntity<GrenadeExplosion>(idexplosion, position);
        }

        public void setOwner(Entity owner)
        {
            this.owner = owner;
        }

        #region timer methods
        public void timerCallback(int idtimer)
        {
            switch (idtimer)
            {

                case (int)Timers.Death:
                    explode();
                    kill();
                    break;
            }
        }
        #endregion

        #region collision methods
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            // Compares the other body's UserData with the owner; before setOwner runs the owner is
            // null, so any contact explodes it.
            if (g2.Body.UserData != owner)
            {
                explode();
                kill();
            }
            return true;
        }
        #endregion

        #region update methods
        public override bool update(long ms)
        {
            // Adds 0.3 radians per update call, regardless of elapsed ms.
            rotation += ROTATIONSPEED;

            return base.update(ms);
        }
        #endregion

        enum Sounds
        {
            Whistle
        }

        enum Timers
        {
            Death
        }
    }

    /// <summary>
    /// Held item that, while its button is down, damps the holder's downward velocity in proportion
    /// to its fall speed.
    /// </summary>
    class Balloon : Entity_Item
    {
        const string IDDEFAULT = "Default";
        const string IDDEFENSE = "ADefense";

        float force;

        bool on = false;

        public Balloon(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            // Parsed with the invariant culture, so a value such as "0.01" reads the same on every
            // locale.
            force = float.Parse(extra[0], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Press turns braking on and shows the ADefense animation; release turns it off and goes
        /// back to Default.
        /// </summary>
        public override void activate(Input_Digital_State type)
        {
            base.activate(type);
            if (type == Input_Digital_State.down)
            {
                on = true;
                animation.play(IDDEFENSE, null, true);
            }
            if (type == Input_Digital_State.release)
            {
                on = false;
                animation.play(IDDEFAULT, null, true);
            }
        }

        /// <summary>
        /// Clears braking so an unequipped balloon stops affecting its former holder.
        /// </summary>
        public override void unequip()
        {
            on = false;
            animation.play(IDDEFAULT, null, true);
            base.unequip();
        }

        public override void orient(Arm holder)
        {
            base.orient(holder);
            // Overrides whatever rotation the base orient set, keeping the balloon upright.
            rotation = 0;
        }

        /// <summary>
        /// Raises the arm by a quarter turn toward the facing while the holder's animation syncs
        /// with the item; otherwise the arm rests at 0.
        /// </summary>
        public override void sync(Arm holder)
        {
            if (holder.animation.sync(animation))
            {
                holder.armrotation = -MathHelper.PiOver2 * Helper.flipfactor(player.direction);
            }
            else
            {
                holder.armrotation = 0;
            }
        }

        public override bool update(long ms)
        {
            if (on)
            {
                if (player != null)
                {
                    // Only downward speed (positive Y) counts: with vy = 2, force = 0.01 and ms =
                    // 16, addforce = 0.02 and vy drops by 0.32 to 1.68; upward motion is left
                    // alone.
                    float fallspeed = Vector2.Dot(player.body.LinearVelocity, Vector2.UnitY);
                    float addforce = Math.Max(0, fallspeed) * force;
                    player.body.LinearVelocity -= new Vector2(0, addforce) * ms;
                }
            }

            return base.update(ms);
        }
    }

    /// <summary>
    /// One-shot visual effect that plays Explosion once and kills itself when that animation
    /// reports.
    /// </summary>
    public class PowerBladeExplosion : Entity, IEcAnimation
    {
        Ec_Animation animation;
        Ec_Light light;
        Ec_Visual visual;

        public PowerBladeExplosion(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            animation = addComponent(new Ec_Animation(screen, prefab, this));
            light = addComponent(new Ec_Light(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            animation.playSingle("Explosion");
            light.syncAnimation(animation);
            visual.syncAnimation(animation);
        }

        /// <summary>
        /// Tints the sprite and light and scales the size by power, so power 2 doubles it.
        /// </summary>
        public void init(Color color, float power)
        {
            visual.visual.color = color;
            size *= power;
            light.setColor(color);
        }

        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                case "Explosion":
                    kill();
                    break;
            }
        }
    }
}
