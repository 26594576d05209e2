/*
 * A Slider subtype that adds no behaviour of its own.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
  public class SIASlider : Slider
  {
    public SIASlider(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {

    }
  }
}
