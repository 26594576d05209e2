/*
 * Player character, built from entity components: input, animation, sound, timers, light, vertex
 * anchors and subentities for two arms, a crosshair, a menu, a sword and an optional item. Each
 * update reads the controller state, turns buttons into velocity impulses and arm actions, places
 * the crosshair and facing direction, then lays out arms and idle equipment from the current
 * animation frame's vertex points. The collision callback sets onground during the physics step;
 * update reads it and clears it again, so it only reflects contacts since the last frame. hit
 * handles damage, invulnerability windows, knockback, stun and the switch to a PlayerCorpse on
 * death, with the HUD kept in step through returnHUD and collect.
 */
namespace Strength_In_Arms
{
    using System;
    using RenvoLix;
    using static RenvoLix.Input;
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Collisions;
    using FarseerGames.FarseerPhysics.Dynamics.Joints;
    using FarseerGames.FarseerPhysics.Factories;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Pheremone_Engine;

    /// <summary>
    /// Player character of the game.
    /// </summary>
    public class Player : Entity_Grabbable, DrawsHUD, EmitsScent, IDamagable, IHasMenu, IEcAnimation, IEcControlled, IEcGrabbable
    {
        #region Fields
        /// <summary>
        /// Crosshair distance from the body when aiming with the analog stick.
        /// </summary>
        private const float AIMDIST = 100;
        private const float AIRSPEED = 0.0008f;
        private const float DEFENSE = 1.0f;
        /// <summary>
        /// Prefab id of the sword every player is given in the constructor.
        /// </summary>
        private const int IDDEFAULTSWORD = 6800;
        /// <summary>
        /// Prefab id of the Editor entity spawned by Select in edit mode.
        /// </summary>
        private const int IDEDITOR = 7000;
        private const float JUMPSPEED = 0.75f;
        private const float MAXSPEED = 0.29f;
        private const float SPEED = 0.0024f;
        private const float VAULTSPEED = 0.6f;

        protected Crosshair crosshair;
        private Menu_Player entitymenu;
        private Entity_Item item;
        private PlayerHUD hud;
        private Arm left, right;
        private Entity_Item weapon;
        /// <summary>
        /// Set when the grab button is pressed and cleared by hitgrab after a successful grab.
        /// </summary>
        private bool autograb = false;

        public Ec_Animation animation;
        public Ec_Controlled controlled;
        private Ec_Grabbable grabbable;
        private Ec_Light light;
        private Ec_Sound sound;
        private Ec_Subentities subentities;
        private Ec_Timer timer;
        private Ec_Vertex vertex;
        private Ec_Visual visual;

        public Color color;
        private enum Sounds
        {
            Hit = 0,
            Grab = 1,
            Step = 2,
            Land = 3
        }

        private enum Timers
        {
            Jump = 0,
            Act1 = 1,
            Act2 = 2,
            Invuln = 3,
            AutoGrab = 4
        }

        private float gold;
        private GrabVolume grabvolume;
        protected float health;
        private int idcorpse;
        private int idhud;
        public float lives;
        /// <summary>
        /// Set by col during physics and reset to false at the end of each update.
        /// </summary>
        protected bool onground;
        private PointMode pointmode;
        private FixedAngleJoint upright;
        #endregion Fields

        #region Constructors
        public Player(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            //Establish physics behavior.
            category = CollisionCategory.Cat6 | CollisionCategory.Cat14;
            // Only ground-like categories are collided with; every geometry routes contacts
            // through col.
            collideswith = CollisionCategory.Cat3 | CollisionCategory.Cat4 | CollisionCategory.Cat5;
            foreach (Geom g in geoms)
            {
                g.FrictionCoefficient = 1.0f;
            }
            foreach (Geom g in geoms)
            {
                g.OnCollision += col;
            }
            // A fixed-angle joint locks the body's rotation so the character stays upright.
            upright = JointFactory.Instance.CreateFixedAngleJoint(screen.physics, body);
            health = 1.0f;

            //Add components.
            animation = addComponent(new Ec_Animation(screen, prefab, this));
            controlled = addComponent(new Ec_Controlled(screen, prefab, this));
            grabbable = addComponent(new Ec_Grabbable(screen, prefab, this));
            light = addComponent(new Ec_Light(screen, prefab, this));
            sound = addComponent(new Ec_Sound(screen, prefab, this));
            subentities = addComponent(new Ec_Subentities(screen, prefab, this));
            timer = addComponent(new Ec_Timer(screen, prefab, null));
            vertex = addComponent(new Ec_Vertex(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            //Equip starting equipment.
            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            idcorpse = int.Parse(extra[0]);
            idhud = int.Parse(extra[1]);
            left = subentities.addSubentity<Arm>(int.Parse(extra[2]), position);
            right = subentities.addSubentity<Arm>(int.Parse(extra[3]), position);
            // Each arm knows the other so it can coordinate with it.
            left.setOtherHand(right);
            right.setOtherHand(left);
            crosshair = subentities.addSubentity<Crosshair>(int.Parse(extra[4]), position);
            entitymenu = subentities.addSubentity<Menu_Player>(int.Parse(extra[5]), position);
            weapon = subentities.addSubentity<Entity_Item>(IDDEFAULTSWORD, position);
            weapon.setOwner(this);
            // A separate grab volume calls hitgrab for anything it touches.
            grabvolume = new GrabVolume(physics, body, size, visual.visual.origin, hitgrab);
            visual.syncAnimation(animation);

            if (screen is ScreenGame_Level)
            {
                // A level can hand out a starting item; id 0 means none.
                if ((screen as ScreenGame_Level).iditem != 0)
                {
                    giveItem((screen as ScreenGame_Level).iditem);
                }
            }
        }
        #endregion Constructors

        /// <summary>
        /// Counts only contacts with geometries that have collision response on and are not in
        /// collision group 1.
        /// </summary>
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            if (g2.CollisionEnabled && g2.CollisionResponseEnabled && g2.CollisionGroup != 1)
            {
                foreach (Contact c in cl)
                {
                    // A contact counts as ground when its normal, with its Y sign flipped by the
                    // factor from Helper.boolToPosNeg for this geometry's Id against the contact's
                    // geometry indices, points with negative Y, and its X part is under 0.3, so
                    // the surface is close to level.
                    if (c.Normal.Y * Helper.boolToPosNeg(g1.Id >= c.ContactId.Geom1Index && g1.Id >= c.ContactId.Geom2Index) < 0 && Math.Abs(c.Normal.X) < 0.3f)
                    {
                        onground = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs when the grab volume touches something. It only acts while neither arm holds
        /// anything and an arm is already in the Grabbing state; no arm is assigned here.
        /// </summary>
        public bool hitgrab(Geom g1, Geom g2, ContactList cl)
        {
            if (getArm(Arm.ArmState.Grabbed, false) == null)
            {
                if (g2.Body.UserData is IEcGrabbable)
                {
                    Arm a = getArm(Arm.ArmState.Grabbing, false);
                    if (a != null)
                    {
                        if (a.grab(g2.Body.UserData as IEcGrabbable))
                        {
                            autograb = false;
                        }
                    }
                }
            }
            return true;
        }



        /// <summary>
        /// Replaces the current item: arms holding it are emptied first and the old item is killed.
        /// Passing 0 only removes the item.
        /// </summary>
        public void giveItem(int prefab)
        {
            if (item != null)
            {
                if (left.state == Arm.ArmState.Item)
                {
                    left.state = Arm.ArmState.Empty;
                }
                if (right.state == Arm.ArmState.Item)
                {
                    right.state = Arm.ArmState.Empty;
                }
                item.kill();
                item = null;
            }
            if (prefab != 0)
            {
                item = subentities.addSubentity<Entity_Item>(prefab, position);
                item.setOwner(this);
            }
        }

        /// <summary>
        /// Aim offset from the body to the crosshair. When the two coincide it falls back to a unit
        /// X vector signed by the facing direction, so callers never get a zero vector.
        /// </summary>
        public Vector2 getAim()
        {
            Vector2 r = (crosshair.position - position);
            if (r == Vector2.Zero)
            {
                return Vector2.UnitX*Helper.flipfactor(direction);
            }
            return r;
        }

        /// <summary>
        /// Returns the first arm already in armstate, checking left before right. With assign set,
        /// it may switch an arm to that state, either when one arm's priority is below Low or when
        /// grabbing while nothing is held. Left is chosen only if its priority is strictly lower,
        /// so ties go to right. Returns null when no arm fits.
        /// </summary>
        public Arm getArm(Arm.ArmState armstate, bool assign)
        {
            if (left.state == armstate)
            {
                return left;
            }
            if (right.state == armstate)
            {
                return right;
            }
            if (assign)
            {
                if (left.getPriority() < Arm.ArmPriority.Low || right.getPriority() < Arm.ArmPriority.Low || (armstate == Arm.ArmState.Grabbing && left.state != Arm.ArmState.Grabbed && right.state != Arm.ArmState.Grabbed))
                {
                    if (left.getPriority() < right.getPriority())
                    {
                        assignArm(left, armstate);
                        return left;
                    }
                    assignArm(right, armstate);
                    return right;
                }
                
            }
            return null;
        }

        /// <summary>
        /// Others always grab the player at its own position, whatever aim or distance they pass.
        /// </summary>
        public override Vector2 getGrabPos(Vector2 player, Vector2 aim, float maxdist)
        {
            return position;
        }

        /// <summary>
        /// Only Weapon and Item states equip something; other states just change the arm's state.
        /// </summary>
        public void assignArm(Arm arm, Arm.ArmState armstate)
        {
            arm.state = armstate;
            if (armstate == Arm.ArmState.Weapon)
            {
                arm.equip(weapon);
            }
            else if (armstate == Arm.ArmState.Item)
            {
                arm.equip(item);
            }
        }

        /// <summary>
        /// Returns whether the pickup type was understood, so unknown types are left in the world
        /// by the caller.
        /// </summary>
        public bool collect(string type)
        {
            switch (type)
            {
                case "Gold":
                    gold++;
                    if (hud != null)
                    {
                        hud.setGold(gold);
                    }
                    return true;

                case "Life":
                    lives++;
                    if (hud != null)
                    {
                        hud.setLife(lives);
                    }
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds velocity along movedirection without exceeding maxmovespeed along it. With ms 16
        /// and SPEED 0.0024 the push is capped at 0.0384; if the body already moves 0.27 that way,
        /// push is min(0.0384, 0.29 - 0.27) = 0.02. Speed already above the cap gives a push of 0,
        /// and any speed in other directions is left as it is.
        /// </summary>
        public void move(long ms, float movespeed, float maxmovespeed, Vector2 movedirection)
        {
            movedirection.Normalize();
            float push = Math.Max(0f, maxmovespeed - Vector2.Dot(body.LinearVelocity, movedirection));
            push = Math.Min(movespeed*ms, push);
            body.LinearVelocity += (movedirection*push);
        }

        public override bool update(long ms)
        {
            InputState input = controlled.getState();
            
            //Translational movement.
            bool idle = true;
            if (input.getDigitalState(Input_Digital.Act1) == Input_Digital_State.press)
            {
                if (left.state == Arm.ArmState.Grabbed || right.state == Arm.ArmState.Grabbed)
                {
                    if (left.state == Arm.ArmState.Grabbed)
                    {
                        left.state = Arm.ArmState.Empty;
                    }
                    if (right.state == Arm.ArmState.Grabbed)
                    {
                        right.state = Arm.ArmState.Empty;
                    }

                    // Vaulting off a grabbed hold needs no ground contact; with ms 1 and equal
                    // speed and cap, the push is the full 0.6 unless the body is already rising.
                    move(1, VAULTSPEED, VAULTSPEED, new Vector2(0, -1));
                }
                else if (onground)
                {
                    if (timer.hasEnded((int) Timers.Jump))
                    {
                        // A one-shot impulse: falling at 0.2 gives push min(0.75, 0.75 + 0.2) =
                        // 0.75, leaving an upward speed of 0.55. The Jump timer stops a second
                        // jump before it ends.
                        move(1, JUMPSPEED, JUMPSPEED, new Vector2(0, -1));
                        timer.start((int)Timers.Jump);
                        animation.play("Air", "Jump", true);
                        idle = false;
                    }
                }
            }
            // Ground movement plays Run when moving the way the crosshair faces and RunBack
            // otherwise; in the air the weaker AIRSPEED is used and the animation is left alone.
            if (input.getDigitalState(Input_Digital.Left) == Input_Digital_State.down)
            {
                if (onground)
                {
                    move(ms, SPEED, MAXSPEED, -Vector2.UnitX);

                    if (direction == Direction.Left)
                    {
                        animation.play("Run", "", false);
                    }
                    else
                    {
                        animation.play("RunBack", "", false);
                    }
                    idle = false;
                }
                else
                {
                    move(ms, AIRSPEED, MAXSPEED, -Vector2.UnitX);
                }
            }

            if (input.getDigitalState(Input_Digital.Right) == Input_Digital_State.down)
            {
                if (onground)
                {
                    move(ms, SPEED, MAXSPEED, Vector2.UnitX);

                    if (direction == Direction.Right)
                    {
                        animation.play("Run", "", false);
                    }
                    else
                    {
                        animation.play("RunBack", "", false);
                    }
                    idle = false;
                }
                else
                {
                    move(ms, AIRSPEED, MAXSPEED, Vector2.UnitX);
                }
            }
            Arm a;

            //Arms buttons.
            if (input.getDigitalState(Input_Digital.Act2) != Input_Digital_State.release)
            {
                // A new arm is only assigned on the frame the button is pressed; while it is held,
                // only an arm already grabbing is activated, with the current button state passed
                // through.
                a = getArm(Arm.ArmState.Grabbing, input.getDigitalState(Input_Digital.Act2) == Input_Digital_State.press);
                if (a != null)
                {
                    a.activate(input.getDigitalState(Input_Digital.Act2));
                }
                if (input.getDigitalState(Input_Digital.Act2) == Input_Digital_State.press)
                {
                    autograb = true;
                }

            }
            // The weapon arm follows the same pattern on Mod2 and the item arm on Mod1, each
            // skipped when there is nothing to wield.
            if (input.getDigitalState(Input_Digital.Mod2) != Input_Digital_State.up)
            {
                if (weapon != null)
                {
                    a = getArm(Arm.ArmState.Weapon, input.getDigitalState(Input_Digital.Mod2) == Input_Digital_State.press);
                    if (a != null)
                    {
                        a.activate(input.getDigitalState(Input_Digital.Mod2));
                    }
                }
            }
            if (input.getDigitalState(Input_Digital.Mod1) != Input_Digital_State.up)
            {
                if (item != null)
                {
                    a = getArm(Arm.ArmState.Item, input.getDigitalState(Input_Digital.Mod1) == Input_Digital_State.press);
                    if (a != null)
                    {
                        a.activate(input.getDigitalState(Input_Digital.Mod1));
                    }
                }
            }

            //Open the player menu.
            if (input.getDigitalState(Input_Digital.Start) == Input_Digital_State.press)
            {
                // Only users with a non-zero id can open the player menu; control is handed to the
                // menu until it gives it back.
                if (controlled.user.id != 0)
                {
                    controlled.possess(entitymenu.getControl());
                }
            }

            if (idle)
            {
                if (onground)
                {
                    animation.play("Idle", "", false);
                }
                else
                {
                    animation.play("Air", "", false);
                }
            }

            //In edit mode, Select button toggles Editor mode; otherwise it returns to the checkpoint.
            if (input.getDigitalState(Input_Digital.Select) == Input_Digital_State.press)
            {
                // In edit mode Select toggles between this player and an Editor puppet: if the
                // current puppet is an Editor control returns to the player, otherwise a new
                // Editor is spawned at the player and possessed.
                if ((screen as ScreenPhysic_Game).editmode)
                {
                    Ec_Controlled c = controlled.getPuppet();
                    Entity e = null;
                    if (c != null)
                    {
                        e = c.getEntity();
                    }
                    if (e is Editor)
                    {
                        controlled.unpossess();
                    }
                    else
                    {
                        Editor editor = screen.addEntity<Editor>(IDEDITOR, position);
                        controlled.possess(editor.getControl());
                    }
                }
                else
                {
                    // Outside edit mode Select releases both arms and teleports the player to the
                    // checkpoint with its motion cleared.
                    left.state = Arm.ArmState.Empty;
                    right.state = Arm.ArmState.Empty;
                    this.position = (screen as ScreenPhysic_Game).getCheckpointPosition();
                    this.body.LinearVelocity = Vector2.Zero;
                }
            }

            if (pointmode == PointMode.Point)
            {
                crosshair.position = input.getPoint(crosshair.distance);
            }
            else
            {
                crosshair.position = position+(AIMDIST*new Vector2(input.getAnalogState(Input_Analog.SecondaryX), input.getAnalogState(Input_Analog.SecondaryY)));
            }
            // Facing follows the crosshair; when it is exactly above or below, the previous
            // direction is kept.
            if (crosshair.position.X < position.X)
            {
                direction = Direction.Left;
            }
            else if (crosshair.position.X > position.X)
            {
                direction = Direction.Right;
            }

            // Cleared here so the next physics step must find ground contact again before jumping
            // or running.
            onground = false;

            //Assign equipment states to the player.
            Vector2[] v = vertex.getVertexes(animation.getCurrent(), animation.getFrame(), direction, -size * visual.visual.origin, size, 0);
            left.attachToPlayer(body.Position + v[4]);
            right.attachToPlayer(body.Position + v[5]);
            if (weapon != null)
            {
                if (left.state != Arm.ArmState.Weapon && right.state != Arm.ArmState.Weapon)
                {
                    weapon.position = (position + v[0]);
                    // The angle of the anchor pair plus a quarter turn gives the rotation.
                    weapon.rotation = Helper.vector2ToAngle(v[1] - v[0])+MathHelper.PiOver2;
                    // The weapon and item sit DISTANCESTEP on opposite sides of the body in draw
                    // depth, and the sides swap with facing.
                    weapon.distance=distance+DISTANCESTEP*Helper.flipfactor(direction);
                }
            }
            if (item != null)
            {
                if (left.state != Arm.ArmState.Item && right.state != Arm.ArmState.Item)
                {
                    item.position = (position + v[2]);
                    item.rotation = Helper.vector2ToAngle(v[3] - v[2])+MathHelper.PiOver2;
                    item.distance = distance-DISTANCESTEP*Helper.flipfactor(direction);
                }
            }

            return base.update(ms);
        }

        public override EntityState save()
        {
            return null;
        }

        public int getHUDPrefab()
        {
            return idhud;
        }

        public void returnHUD(Entity_HUD hud)
        {
            this.hud = hud as PlayerHUD;
            if (this.hud != null)
            {
                if (controlled.user != null)
                {
                    if (controlled.user.userdata is SIAProfile)
                    {
                        this.hud.setName((controlled.user.userdata as SIAProfile).name);
                    }
                    else
                    {
                        this.hud.setName("Player " + (controlled.user.id + 1));
                    }
                }
                this.hud.setHealth(health);
                this.hud.setLife(lives);
                this.hud.setGold(gold);
            }
        }

        public Scent Emit()
        {
            return new Scent(position, Scent.Smells.TARG, 1);
        }

        /// <summary>
        /// Returns false and ignores the hit while the Invuln timer runs. A held Shield may change
        /// damage, force, direction and effect through its ref parameters before anything is
        /// applied.
        /// </summary>
        public bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
        {
            if (timer.hasEnded((int)Timers.Invuln))
            {
                if (item is Shield)
                {
                    (item as Shield).hit(ref damage, ref force, ref hitdirection, ref effect);
                }
                if (damage*DEFENSE>0)
                {
                    health -= damage*DEFENSE;
                    if (hud != null)
                    {
                        hud.setHealth(health);
                    }
                }
                // At zero health a corpse is spawned with the remaining lives, control passes to
                // it, and the player is killed.
                if (health <= 0)
                {
                    PlayerCorpse p = screen.addEntity<PlayerCorpse>(idcorpse, position);
                    p.lives = lives;
                    controlled.bestow(p.getControl());
                    kill();
                }
                else
                {
                    // Invulnerability and flash scale with damage: a timer length of 1000 and
                    // damage 0.25 give 250 ms, and a shielded damage of 0 gives 0.
                    long l = (long)(timer.getLength((int)Timers.Invuln) * damage * DEFENSE);
                    timer.start((int)Timers.Invuln, l);
                    visual.visual.setFlash(l);
                    sound.play((int)Sounds.Hit);
                    // Knockback and Stun are bit flags, so one hit may apply both.
                    if ((effect & HitEffect.Knockback) == HitEffect.Knockback)
                    {
                        body.LinearVelocity += (force * hitdirection);
                    }
                    if ((effect & HitEffect.Stun) == HitEffect.Stun)
                    {
                        animation.playSingle("Hit");
                        timer.start((int)Timers.Act1);
                        timer.start((int)Timers.Act2);
                        // A stun also drops whatever the arms hold.
                        left.state = Arm.ArmState.Empty;
                        right.state = Arm.ArmState.Empty;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Choosing the item labelled Exit disconnects the owning user; choosing a profile item
        /// stores that profile as the user's data, which returnHUD and owned read for the name.
        /// </summary>
        public void menuCallback(Menu menu)
        {
            MenuElement m = menu.getCurrentElement();
            if (m.getText().Equals("Exit"))
            {
                controlled.user.disconnect();
            }
            else if (m is MenuItem_PlayerProfile)
            {
                controlled.user.userdata = (m as MenuItem_PlayerProfile).getProfile();
            }
        }

        /// <summary>
        /// Run and RunBack call back at footstep frames to play the step sound.
        /// </summary>
        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                case "Run":
                    sound.play((int)Sounds.Step);
                    break;

                case "RunBack":
                    sound.play((int)Sounds.Step);
                    break;
            }
        }

        public Ec_Controlled getControl()
        {
            return controlled;
        }

        /// <summary>
        /// A null owner is ignored. The crosshair colour and point mode come from the new user, and
        /// the HUD name comes from the profile or from "Player" plus id + 1, so id 0 shows "Player
        /// 1".
        /// </summary>
        public void owned(User user)
        {
            if (user != null)
            {
                color = user.color;
                crosshair.init(user.color);
                pointmode = user.input.pointmode;
                if (hud != null)
                {
                    if (user.userdata is SIAProfile)
                    {
                        hud.setName((user.userdata as SIAProfile).name);
                    }
                    else
                    {
                        hud.setName("Player " + (controlled.user.id + 1));
                    }
                }
            }
        }

        /// <summary>
        /// The player does not outlive its controlling user.
        /// </summary>
        public void disowned()
        {
            kill();
        }

        /// <summary>
        /// While the player controls a puppet it keeps only the Select button, the viewport and the
        /// pointer, so Select can still leave the editor.
        /// </summary>
        public InputState syphonInput(ref InputState input)
        {
            InputState i=new InputState();
            i.setDigitalStateManual(Input_Digital.Select, input.getDigitalState(Input_Digital.Select));
            i.setViewport(input.getViewport());
            i.setPoint(input.getPoint());
            return i;
        }

    }
}
