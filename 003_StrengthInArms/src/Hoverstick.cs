/*
 * A held item that brakes its holder's fall. Pressing its button turns it on and releasing turns
 * it off; each update while on removes part of the player's positive Y velocity and never touches
 * upward speed.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
  class Hoverstick : Entity_Item
  {
    private const float FORCE = 0.1f;
    private const string IDDEFAULT = "Default";
    private const string IDDEFENSE = "ADefense";

    private bool on = false;

    public Hoverstick(Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
    { }

    public override void activate(Input_Digital_State type)
    {
      base.activate(type);
      if (type == Input_Digital_State.press)
      {
        on = true;
      }
      if (type == Input_Digital_State.release)
      {
        on = false;
      }
    }

    public override bool update(long ms)
    {
      if (on)
      {
        if (player != null)
        {
          // Example: falling at 5 with a 5 ms frame removes 5 × 0.5 = 2.5; at 16 ms the factor
          // caps at 1 and the whole 5 is removed.
          float fallspeed = Vector2.Dot(player.body.LinearVelocity, Vector2.UnitY);
          // The brake takes at most the whole fall, so a long frame stops it but never turns it up.
          float force = Math.Max(0, fallspeed) * Math.Min(1, FORCE * ms);
          player.body.LinearVelocity -= new Vector2(0, force);
        }
      }
      return base.update(ms);
    }
  }
}
