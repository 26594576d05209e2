/*
 * Shows a row of difficulty stars by stretching its visual so its width is its height times the
 * difficulty; a 32-high row at difficulty 3 is 96 wide.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
  public class Difficulty : Entity
  {
    private const int MAXSTARS = 5;

    private int difficulty;

    private Ec_Visual visual;
    public Difficulty(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
    }

    public void setDifficulty(int difficulty)
    {
      this.difficulty = difficulty;
      size = new Vector2(size.Y * difficulty, size.Y);
    }
  }
}
