/*
 * Drives a small flying creature through the shared hive AI. A repeating Flutter timer picks a
 * random target within MAXDISTANCE of the parent's position. think turns that target, or a push
 * from the hive, into analog stick input. update reads the input back through the AI control
 * component and uses it to accelerate and move the bug, so that InputState is the only link
 * between the AI side and the movement side.
 */
using System;
using Microsoft.Xna.Framework;
using RenvoLix;
using FarseerGames.FarseerPhysics.Collisions;
using Pheremone_Engine;

namespace Strength_In_Arms
{
  public class Bug : Entity, IEcControlled_AI, IEcTimer
  {
    private enum Timers
    {
      Flutter
    }

    private const float MAXSPEED = 0.1f;
    private const float MAXDISTANCE = 100f;

    /// <summary>
    /// Vector2.Zero until the first Flutter callback, so the earliest thinks steer toward the
    /// origin.
    /// </summary>
    private Vector2 targetpos;

    private Vector2 velocity;

    private Ec_Animation animation;
    private EcControlled_AI controlled;
    private Ec_Timer timer;
    private Ec_Visual visual;

    public Bug(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      velocity = Vector2.Zero;

      animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, null));
      controlled = addComponent<EcControlled_AI>(new EcControlled_AI(screen, prefab, this, screen.hive));
      timer = addComponent<Ec_Timer>(new Ec_Timer(screen, prefab, this));
      visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

      visual.syncAnimation(animation);

      timer.start((int)Timers.Flutter);
    }

    /// <summary>
    /// Adds the normalized direction times movespeed to velocity, then clamps each axis separately
    /// to ±maxmovespeed, so diagonal speed can reach about 1.41 times the limit. Example: velocity
    /// (0.08, 0), input (1, 0) and speed 0.1 give 0.18, which clamps to 0.1.
    /// </summary>
    public void move(long ms, float movespeed, float maxmovespeed, Vector2 movedirection)
    {
      movedirection = Helper.safeNormalize(movedirection);

      this.velocity += movedirection * movespeed;

      velocity = Vector2.Clamp(velocity, new Vector2(-maxmovespeed), new Vector2(maxmovespeed));
    }
    public override bool update(long ms)
    {
      InputState input = controlled.getState();
      Vector2 movement = new Vector2(input.getAnalogState(Input_Analog.PrimaryX), input.getAnalogState(Input_Analog.PrimaryY));
      
      move(ms, MAXSPEED, MAXSPEED, movement);
      // Velocity is per millisecond: at the 0.1 cap a 16 ms frame moves 1.6 units.
      position += velocity * ms;
      // At zero X velocity the previous facing is kept.
      if (velocity.X < 0)
        direction = Direction.Left;
      else if (velocity.X > 0)
        direction = Direction.Right;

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
      Vector2 idealmove = Helper.safeNormalize(targetpos - position);
      Vector2 move = hive.resolve(position, 200f, new Scent(position, Scent.Smells.TARG, -1f));

      // A hive push shorter than 0.5 is ignored in favour of heading straight at the target.
      if (move.Length() < 0.5f)
      {
        state.setAnalogState(Input_Analog.PrimaryX, idealmove.X);
        state.setAnalogState(Input_Analog.PrimaryY, idealmove.Y);
      }
      else
      {
        state.setAnalogState(Input_Analog.PrimaryX, move.X);
        state.setAnalogState(Input_Analog.PrimaryY, move.Y);
      }
    }
    public void timerCallback(int idtimer)
    {
      switch (idtimer)
      {
        case (int)Timers.Flutter:
          
          float angle = Helper.getRandom() * MathHelper.TwoPi;
          float length = Helper.getRandom() * MAXDISTANCE;
          targetpos = parent.position + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * length;
          timer.start((int)Timers.Flutter);
          break;
      }
    }
  }
}
