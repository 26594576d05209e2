/*
 * A multi-part boss built from physics subentities jointed to one torso and steered by the hive AI
 * through an input state, as a player would be. It sleeps until its first hit. From then on think
 * walks it rightward to a retreat point that moves further right as health falls, and holds Act1
 * to breathe flame while a scent target is in range. update turns the strides, opens and closes
 * the jaws and spends or refills flame power. Timers fire rockets faster as health drops and, at
 * zero health, run the explosion, detach and win sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using RenvoLix;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Pheremone_Engine;

namespace Strength_In_Arms
{
  class Mechacroc : Entity, IEditable, IEcControlled_AI, IEcTimer
  {
    enum Sounds
    {
      Hit
    }
    enum Timers
    {
      Death,
      RocketReload,
      ExplosionChain,
      Detatch,
    }

    /// <summary>
    /// Anchors are fractions of a part's size measured from ORIGIN at the centre; a part sits at
    /// its parent's position + (anchor − ORIGIN) × the parent's size.
    /// </summary>
    private static readonly Vector2 ORIGIN = new Vector2(0.5f, 0.5f);
    private static readonly Vector2 CANNONPOS = new Vector2(0.63f, 0f);
    private static readonly Vector2 STRIDE1POS = new Vector2(0.4f, 0.6f);
    private static readonly Vector2 STRIDE2POS = new Vector2(0.85f, 0.6f);
    private static readonly Vector2 TOPJAWPOS = new Vector2(0.225f, 0.5f);
    private static readonly Vector2 BOTTOMJAWPOS = new Vector2(0.225f, 0.5f);
    private static readonly Vector2 WEAKPOINTPOS = new Vector2(0.615f, 0f);
    private static readonly Vector2 FLAMEPOS = new Vector2(0f, 0.6f);
    private static readonly Vector2 HUDPOS = new Vector2(50f, 90f);

    private const float STARTPOS = -1200f;
    private const float ENDPOS = 3000f;
    private const float SPEED = 0.001f;
    private const float AGRORANGE = 1500f;

    private const float FLAMETIME = 5000f;

    private const long STARTROCKETINTERVAL = 8000L;
    private const long ENDROCKETINTERVAL = 2000L;

    /// <summary>
    /// The X the AI walks toward once awake; each surviving hit sets it again from health.
    /// </summary>
    private float backtopos;
    /// <summary>
    /// Milliseconds of flame left, kept between 0 and FLAMETIME.
    /// </summary>
    private float flamepower;
    private float health;

    private int[] idexplosions;
    private int idflame;

    private MCTorso t;
    private MCStride s1;
    private MCFoot f1;
    private MCFoot f2;
    private MCStride s2;
    private MCFoot f3;
    private MCFoot f4;
    private MCJaw j1;
    private MCJaw j2;
    private MCCannon c;
    private MCWeakpoint w;

    /// <summary>
    /// Set when flame power runs out and cleared only once it has fully refilled, which keeps the
    /// AI from breathing flame again in between.
    /// </summary>
    private bool ai_flamecooldown = false;

    private bool asleep = true;
    private bool flameon = false;

    private MechacrocHUD hud;

    private EcControlled_AI controlled;
    private Ec_Sound sound;
    private Ec_Subentities subentities;
    private Ec_Timer timer;

    public Mechacroc(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      health = 1f;
      flamepower = FLAMETIME;

      controlled = addComponent<EcControlled_AI>(new EcControlled_AI(screen, prefab, this, screen.hive));
      sound = addComponent<Ec_Sound>(new Ec_Sound(screen, prefab, this));
      subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
      timer = addComponent<Ec_Timer>(new Ec_Timer(screen, prefab, this));

      // Extra fields: 0 torso, 1 stride (used for both), 2 and 3 feet, 4 and 5 jaws, 8 cannon, 9
      // weakpoint, 10 flame, 11 HUD, and 12 a '|'-separated list of explosion prefabs.
      String[] extra = PrefabManager.getPrefab(prefab, PrefabManager.EXTRA);
      t = subentities.addSubentity<MCTorso>(int.Parse(extra[0]), Vector2.Zero);
      // Example: STRIDE1POS − ORIGIN is (−0.1, 0.1), so a 400×200 torso puts this stride at (−40,
      // 20) from the torso.
      s1 = subentities.addSubentity<MCStride>(int.Parse(extra[1]), t.position + (STRIDE1POS - ORIGIN)*t.size);
      s1.attach(t.body, 0.0f);
      f1 = subentities.addSubentity<MCFoot>(int.Parse(extra[2]), s1.position - new Vector2(s1.size.X / 2f, 0f));
      f1.attach(s1.body);
      f2 = subentities.addSubentity<MCFoot>(int.Parse(extra[3]), s1.position + new Vector2(s1.size.X / 2f, 0f));
      f2.attach(s1.body);
      s2 = subentities.addSubentity<MCStride>(int.Parse(extra[1]), t.position + (STRIDE2POS - ORIGIN) * t.size);
      s2.attach(t.body, 0.0f);
      f3 = subentities.addSubentity<MCFoot>(int.Parse(extra[2]), s2.position - new Vector2(s2.size.X / 2f, 0f));
      f3.attach(s2.body);
      f4 = subentities.addSubentity<MCFoot>(int.Parse(extra[3]), s2.position + new Vector2(s2.size.X / 2f, 0f));
      f4.attach(s2.body);
      j1 = subentities.addSubentity<MCJaw>(int.Parse(extra[4]), t.position + (TOPJAWPOS - ORIGIN) * t.size);
      j1.attach(t.body);
      j2 = subentities.addSubentity<MCJaw>(int.Parse(extra[5]), t.position + (BOTTOMJAWPOS - ORIGIN) * t.size);
      j2.attach(t.body);
      c = subentities.addSubentity<MCCannon>(int.Parse(extra[8]), t.position + (CANNONPOS - ORIGIN) * t.size);
      c.attach(t.body);
      // The weakpoint is placed on, and jointed to, the cannon rather than the torso.
      w = subentities.addSubentity<MCWeakpoint>(int.Parse(extra[9]), c.position + (WEAKPOINTPOS - ORIGIN) * c.size);
      w.attach(c.body);

      idflame = int.Parse(extra[10]);

      hud = screen.addEntity<MechacrocHUD>(int.Parse(extra[11]), HUDPOS);
      // A meter starts empty, so the bar is given the full health at once.
      hud.setHealth(health);

      List<int> ids = new List<int>();
      foreach (String id in extra[12].Split('|'))
      {
        ids.Add(int.Parse(id));
      }
      idexplosions = ids.ToArray();
    }

    /// <summary>
    /// Only the first hit wakes the boss and starts the rocket cycle. The interval is Lerp(2000,
    /// 8000, health), which is 8000 ms at full health.
    /// </summary>
    public void hit(float damage)
    {
      if (asleep)
      {
        awaken();
        timer.start((int) Timers.RocketReload, (long) MathHelper.Lerp(ENDROCKETINTERVAL, STARTROCKETINTERVAL, health));
      }
      health -= damage;
      hud.setHealth(health);

      sound.play((int) Sounds.Hit);

      if(health <= 0)
      {
        // The cannon stops reloading once the boss is dead.
        timer.stop((int) Timers.RocketReload);
        timer.start((int) Timers.Death);
        timer.start((int) Timers.ExplosionChain);
        timer.start((int) Timers.Detatch);
      }
      else
        backtopos = MathHelper.Lerp(ENDPOS, STARTPOS, health);
    }

    private void awaken()
    {
      asleep = false;
      backtopos = STARTPOS;
      screen.message("Awake");
    }

    public override bool update(long ms)
    {
      reposition(t.position);
      InputState input = controlled.getState();
      // A full stick over a 16 ms frame turns each stride by 0.016.
      float movement = input.getAnalogState(Input_Analog.PrimaryX) * SPEED * ms;
      s1.turn(movement);
      s2.turn(movement);

      if (input.getDigitalState(Input_Digital.Act1) == Input_Digital_State.press)
      {
        j1.open();
        j2.open();
        flameon = true;
      }
      if (input.getDigitalState(Input_Digital.Act1) == Input_Digital_State.release)
      {
        j1.close();
        j2.close();
        flameon = false;
      }

      // The frame that drains the last power still spawns a flame, because the spawn comes after
      // the check. Draining and refilling both run at 1 per millisecond, so an empty tank needs
      // 5000 ms to lift the cooldown.
      if (flameon)
      {
        flamepower -= ms;
        if (flamepower <= 0)
        {
          flamepower = 0;
          j1.close();
          j2.close();
          flameon = false;
          ai_flamecooldown = true;
        }
        // Flames leave at the body's rotation plus a random spread, from a mouth point rotated by
        // the torso's rotation.
        float rot = rotation + (Helper.getRandom() - 0.5f) * 0.5f;
        MCFlame flame = screen.addEntity<MCFlame>(idflame, position + Helper.rotate((FLAMEPOS - ORIGIN) * size, t.rotation));
        flame.setMotion(rot);
      }
      else
      {
        flamepower += ms;
        if (flamepower >= FLAMETIME)
        {
          flamepower = FLAMETIME;
          ai_flamecooldown = false;
        }
      }

      return base.update(ms);
    }

    public Ec_Controlled getControl()
    {
      return controlled;
    }
    public void owned(User user) { }
    public void disowned() { }
    public InputState syphonInput(ref InputState input)
    {
      return new InputState();
    }
    public void think(AILord hive, InputState state)
    {
      if (!asleep)
      {
        // Drives right until past backtopos and then stands still; think never steers left.
        if (position.X < backtopos)
          state.setAnalogState(Input_Analog.PrimaryX, 1f);
        else
          state.setAnalogState(Input_Analog.PrimaryX, 0f);

        // If no scent direction is found, Act1 is left unset this tick.
        Nullable<Vector2> smellpoint = hive.directionToScent(this.position, new Scent(this.position, Scent.Smells.TARG, 1f));
        if (smellpoint != null)
        {
          // Flame only when not cooling down and the target is to the left, between half the body
          // width and AGRORANGE away, with a positive Y offset.
          state.setDigitalState(Input_Digital.Act1, !ai_flamecooldown && smellpoint.Value.X > -AGRORANGE && smellpoint.Value.X < -size.X / 2 && smellpoint.Value.Y > 0);
        }
      }
    }

    #region Timer
    public void timerCallback(int idtimer)
    {
      switch (idtimer)
      {
        case (int)Timers.Death:
          screen.message("Win");
          break;
        case (int)Timers.ExplosionChain:
          // Each tick spawns a random explosion prefab at a random offset scaled by the boss's
          // size, then restarts the timer, so explosions keep coming.
          subentities.addSubentity<Entity>(idexplosions[Helper.getRandomIndex(idexplosions.Length)], position + (new Vector2(Helper.getRandom(), Helper.getRandom()) - ORIGIN) * size);
          timer.start((int)Timers.ExplosionChain);
          break;
        // Feet and jaws are released from their joints; the strides, cannon and weakpoint are not
        // detached here.
        case (int)Timers.Detatch:
          f1.detatch();
          f2.detatch();
          f3.detatch();
          f4.detatch();
          j1.detatch();
          j2.detatch();
          break;
        case (int)Timers.RocketReload:
          c.fire();
          // The reload interval follows current health: 0.25 gives 3500 ms.
          timer.start((int) Timers.RocketReload, (long) MathHelper.Lerp(ENDROCKETINTERVAL, STARTROCKETINTERVAL, health));
          break;
      }
    }
    #endregion

    #region IEditable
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
