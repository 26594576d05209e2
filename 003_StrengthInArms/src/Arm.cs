/*
 * Drives one arm of a player: it poses an upper and a lower arm segment from the player's
 * animation, and it either holds an equipped item or reaches for and grabs physics objects. The
 * state property does the cleanup whenever the state changes. It unequips any item, disposes the
 * grip joint when leaving Grabbed, and turns off the manual reach when leaving both grab states.
 * activate turns input into grab attempts, and the grab overloads end in grab(Grab), which builds
 * a slider joint from the player's body to the target. Each update blends the animated pose toward
 * lastgrab by overridegrad, which ramps over time.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;


namespace Strength_In_Arms
{
    /// <summary>
    /// Pairs a grabbable entity with the world-space point on it where the hand attaches; a default
    /// Grab has a null entity, which callers treat as "nothing found".
    /// </summary>
    public struct Grab
    {
        public IEcGrabbable entity;
        public Vector2 position;

        public Grab(IEcGrabbable entity, Vector2 position)
        {
            this.entity = entity;
            this.position = position;
        }
    }

    public class Arm : Entity
    {
        public enum ArmPriority { Empty, Low, Medium, High };

        public enum ArmState { Empty, Grabbing, Grabbed, Weapon, Item };

        /// <summary>
        /// Number of steps Entity_Grabbable.getGrabPos uses to sample the segment from player to
        /// aim; 5 gives 6 samples at fractions 0, 0.2, ..., 1.
        /// </summary>
        public const int GRABACCURACY = 5;

        /// <summary>
        /// Per-millisecond change of overridegrad, so going from pure animation to full reach takes
        /// 1 / 0.005 = 200 ms.
        /// </summary>
        const float OVERRIDESPEED = 0.005f;
        /// <summary>
        /// Maximum grab distance; it also serves as the slider joint's maximum length and clamps
        /// the aim point.
        /// </summary>
        public const float REACH = 100; 

        /// <summary>
        /// Must be set through setOtherHand before grab(Grab) runs, because that method reads its
        /// state without a null check.
        /// </summary>
        Arm otherhand;

        PhysicsSimulator physics;

        Entity_Item item;
                
        Link lowerarm;
        Link upperarm;

        public Ec_Animation animation;
        Ec_Subentities subentities;
        Ec_Vertex vertex;
        Ec_Visual visual;
        public float armrotation;

        IEcGrabbable grabbed;

        SliderJoint grip;

        /// <summary>
        /// Target point the hand reaches toward; update recomputes it each frame in the grab
        /// states.
        /// </summary>
        Vector2 lastgrab;
        /// <summary>
        /// Blend weight between 0 (animated pose) and 1 (arm fully posed toward lastgrab).
        /// </summary>
        float overridegrad;

        float sidedistance;

        Vector2 socket;

        bool usemanualoverride;

        ArmState _state;
        public ArmState state
        {
            get
            {
                return this._state;
            }
            // Runs only on a real change, so setting the current state again does not unequip
            // items or drop grips.
            set
            {

                if (this._state != value)
                {
                    if (this.item != null)
                    {
                        this.item.unequip();
                        this.item = null;
                    }
                    if (this._state == ArmState.Grabbed)
                    {
                        if (this.grip != null)
                        {
                            // grip_Broke is subscribed to this joint's Disposed event; that
                            // handler is what releases the grabbed entity and clears grip.
                            this.grip.Dispose();
                        }
                    }

                    if ((this._state == ArmState.Grabbing || this._state == ArmState.Grabbed) && value != ArmState.Grabbing
                        && value != ArmState.Grabbed)
                    {
                        this.usemanualoverride = false;
                    }

                    _state = value;
                }
            }
        }

        public Arm(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.physics = screen.physics;

            this.animation = base.addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, null));
            this.subentities = base.addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            this.vertex = base.addComponent<Ec_Vertex>(new Ec_Vertex(screen, prefab, this));
            this.visual = base.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");

            // EXTRA[0] is parsed with the invariant culture, so a value like "1.5" reads the same
            // on any locale; EXTRA[1] is the prefab used for both arm segments.
            this.sidedistance = DISTANCESTEP * float.Parse(extra[0], CultureInfo.InvariantCulture);

            this.lowerarm = subentities.addSubentity<Link>(int.Parse(extra[1]), this.position);
            this.upperarm = subentities.addSubentity<Link>(int.Parse(extra[1]), this.position);

            this.visual.syncAnimation(this.animation);
        }

        public override void delete()
        {
            // Going to Empty first unequips any item and disposes any grip, so nothing stays
            // attached to the player after the arm is removed.
            this.state = ArmState.Empty;

            base.delete();
        }

        public void setOtherHand(Arm other)
        {
            this.otherhand = other;
        }

        /// <summary>
        /// Grab states outrank held items, which outrank an empty arm.
        /// </summary>
        public ArmPriority getPriority()
        {
            if (this.state == ArmState.Item || this.state == ArmState.Weapon)
            {
                return ArmPriority.Medium;
            } 
            else if (this.state == ArmState.Grabbing || this.state == ArmState.Grabbed)
            {
                return ArmPriority.High;
            }
            else
            {
                return ArmPriority.Empty;
            }
        }

        public void equip(Entity_Item item)
        {
            this.item = item;
        }

        /// <summary>
        /// Asks the screen for the best grabbable within REACH along the aim, excluding the player
        /// itself. lastgrab is updated even when the target refuses, and the result is true only if
        /// the target accepts.
        /// </summary>
        bool grab(Vector2 aim)
        {
            Player player = this.parent as Player;
            ScreenPhysic_Game game = (ScreenPhysic_Game)this.screen;

            Grab grab = game.getGrab(player.position, aim, REACH, new List<Object>() { player });

            if (grab.entity != null)
            {
                this.lastgrab = grab.position;

                if (grab.entity.grab(this.parent))
                {
                    this.grab(grab);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public bool grab(IEcGrabbable grabbable)
        {
            Player player = this.parent as Player;

            Grab grab = new Grab();
            float best = float.MaxValue;

            // Aim point clamped to REACH, e.g. an aim of (300, 0) gives player.position + (100,
            // 0), while (40, 0) stays 40 px out.
            Vector2 aim = player.position + Vector2.Normalize(player.getAim()) * Math.Min(player.getAim().Length(), REACH);

            // With best starting at float.MaxValue, a candidate that can be grabbed and lies
            // within REACH of the player always qualifies; only the reach test can reject it.
            if (grabbable.canGrab())
            {
                Vector2 find = grabbable.getGrabPos(player.position, aim, REACH);
                if (Vector2.Distance(player.position, find) <= REACH)
                {
                    if (Vector2.Distance(aim, find) <= best)
                    {
                        grab.entity = grabbable;
                        grab.position = find;
                        best = Vector2.Distance(aim, find);
                    }
                }
            }

            if (grab.entity != null)
            {

                this.lastgrab = grab.position;

                if (grab.entity.grab(this.parent))
                {
                    this.grab(grab);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public void grab(Grab grab)
        {
            Player player = this.parent as Player;

            // The anchor on the target is changed to body-local coordinates (offset from the
            // body's position, rotated back by its rotation) so it stays fixed on the body as it
            // turns. The slider lets the distance vary from 0 to REACH.
            this.grip = JointFactory.Instance.CreateSliderJoint(this.physics, player.body, new Vector2(0, -10),
                grab.entity.getBody(), Helper.rotate(grab.position - grab.entity.getBody().Position, -grab.entity.getBody().Rotation), 0, REACH);

            this.grip.Disposed += new EventHandler<EventArgs>(grip_Broke);
            this.grabbed = grab.entity;

            // Restarting the blend at 0 makes the arm move smoothly from its animated pose into
            // the reach.
            this.overridegrad = 0;
            this.state = ArmState.Grabbed;

            // Grabbing with this arm drops a grab held by the other arm, so this path leaves at
            // most one arm in Grabbed.
            if (this.otherhand.state == ArmState.Grabbed)
            {
                this.otherhand.state = ArmState.Empty;
            }
        }

        void grip_Broke(object sender, EventArgs e)
        {
            if (this.grabbed != null)
            {
                this.grabbed.release();
                this.grabbed = null;
            }
            this.grip = null;
            // The arm goes back to Grabbing rather than Empty, so the player can keep aiming and
            // grab again.
            this.state = ArmState.Grabbing;
        }

        public void attachToPlayer(Vector2 position)
        {
            this.socket = position;
        }

        public void activate(Input_Digital_State input)
        {
            if (this.state == ArmState.Weapon || this.state == ArmState.Item)
            {
                this.item.activate(input);
            }
            else if (this.state == ArmState.Grabbing)
            {
                // The reach blend is on while the grab input is handled; "down" tries to grab at
                // the current aim, and "up" lets go by going to Empty.
                this.usemanualoverride = true;
                
                if (input == Input_Digital_State.down)
                {
                    this.grab(((Player)this.parent).getAim());
                }
                if (input == Input_Digital_State.up)
                {
                    this.state = ArmState.Empty;
                }
            }
        }

        public override bool update(long ms)
        {

            Player player = this.parent as Player;

            this.animation.sync(player.animation);

            if ((this.state == ArmState.Item || this.state == ArmState.Weapon) && this.item != null)
            {
                this.item.sync(this);
            }
            else if (this.state == ArmState.Grabbing)
            {
                float aimrotation = Helper.vector2ToAngle(player.getAim());
                // While aiming, the hand reaches half of REACH along the aim angle, e.g. REACH 100
                // at angle 0 gives player.position + (50, 0).
                this.lastgrab = player.position + new Vector2((float)Math.Cos(aimrotation) * REACH / 2, (float)Math.Sin(aimrotation) * REACH / 2);
                this.armrotation = 0;
            }
            else if (this.state == ArmState.Grabbed)
            {
                // While holding, the hand follows the joint's anchor on the grabbed body.
                this.lastgrab = this.grip.WorldAnchor2;
                this.armrotation = 0;
            }
            else
            {
                this.armrotation = 0;
            }

            // The vertexes are used as shoulder (0), elbow (1), hand (2) and a point that sets the
            // hand's direction (3).
            Vector2[] vertexes = vertex.getVertexes(this.animation.getCurrent(), this.animation.getFrame(), player.direction, this.socket, player.size, this.armrotation);

            // The elbow blends toward the midpoint of the shoulder and the target; at overridegrad
            // 0.5 it lies halfway between its animated spot and that midpoint.
            vertexes[1] = Vector2.Lerp(vertexes[1], (vertexes[0] + this.lastgrab) / 2, this.overridegrad);
            vertexes[2] = Vector2.Lerp(vertexes[2], this.lastgrab, this.overridegrad);
            
            // (dy, -dx) of shoulder-to-target is perpendicular to that line, and flipfactor
            // mirrors it with the player's facing, so the hand turns across the reach direction.
            vertexes[3] = Vector2.Lerp(vertexes[3],
                vertexes[2] + new Vector2(this.lastgrab.Y - vertexes[0].Y, -(this.lastgrab.X - vertexes[0].X)) * Helper.flipfactor(player.direction),
                this.overridegrad);

            this.position = vertexes[2];
            // The side offset changes sign with facing, which puts the arm on the other layer side
            // when the player turns.
            this.distance = player.distance + this.sidedistance * Helper.flipfactor(player.direction);
            this.rotation = Helper.vector2ToAngle(vertexes[3] - vertexes[2]) + MathHelper.PiOver2;
            this.upperarm.setLink(vertexes[0], vertexes[1]);
            this.lowerarm.setLink(vertexes[1], vertexes[2]);

            if (this.item != null)
            {
                this.item.orient(this);
            }

            if (this.usemanualoverride)
            {
                // Example: a 16 ms frame adds 0.08, and the value is clamped to [0, 1] in both
                // branches.
                this.overridegrad += OVERRIDESPEED * ms;
                this.overridegrad = Math.Min(this.overridegrad, 1);
            }
            else
            {
                this.overridegrad -= OVERRIDESPEED * ms;
                this.overridegrad = Math.Max(this.overridegrad, 0);
            }

            return base.update(ms);
        }
    }
}
