/*
 * Serializable snapshot of a world screen: the game screen state plus the world number and the
 * intro and ending ids, copied from the screen or all zero when built empty.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
  [Serializable]
  public class ScreenState_World : ScreenState_Game
  {
    public int world;
    public int idintro;
    public int idending;

    public ScreenState_World() : base()
    {
      world = 0;
      idintro = 0;
      idending = 0;
    }
    public ScreenState_World(ScreenGame_World screen, BufferedList<Entity> entities) : base(screen, entities)
    {
      world = screen.world;
      idintro = screen.idintro;
      idending = screen.idending;
    }
  }
}
