/*
 * A glowing ember that rises across the screen and starts over. It begins just past the positive-Y
 * edge at x = random × width − width / 2, moves toward negative Y at SPEED per millisecond, and
 * reset places it back at a new x once it is wholly past the opposite edge.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
  class Ember : Entity
  {
    private const float SPEED = 0.15f;

    private Ec_Animation animation;
    private Ec_Light light;
    private Ec_Visual visual;
    public Ember(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, null));
      light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
      visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

      light.syncAnimation(animation);
      visual.syncAnimation(animation);

      reset();
    }

    private void reset()
    {      
      // Offsetting by size.Y times the visual's Y origin puts the whole sprite beyond the edge.
      position = new Vector2(Helper.getRandom() * screen.bounds.X - screen.bounds.X / 2f, screen.bounds.Y / 2f + size.Y * visual.visual.origin.Y);
    }

    public override bool update(long ms)
    {
      position += new Vector2(0, -SPEED * ms);
      if (position.Y + size.Y * (1f - visual.visual.origin.Y) < -screen.bounds.Y / 2f)
      {
        reset();
      }
      return base.update(ms);
    }

    public override EntityState save()
    {
      return null;
    }
  }
}
