/*
 * Builds a ferris wheel on a static base that collides with nothing. The prefab's extra data names
 * the wheel prefab in its first field and gives a '|'-separated list of carriage prefabs in its
 * second. The wheel is jointed to the base's body and each carriage to the wheel's body, so the
 * chain must be built in the order base, wheel, carriages.
 */
using System;
using Microsoft.Xna.Framework;
using RenvoLix;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
  public class FerrisWheelBase : Entity_Physic, IEditable
  {
    private Ec_Subentities subentities;
    private Ec_Visual visual;
    public FerrisWheelBase(Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      body.IsStatic = true;

      this.category = CollisionCategory.None;
      this.collideswith = CollisionCategory.None;

      subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
      visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

      String[] extra = PrefabManager.getPrefab(prefab, PrefabManager.EXTRA);
      FerrisWheelWheel wheel = subentities.addSubentity<FerrisWheelWheel>(int.Parse(extra[0]), position);
      wheel.attach(body);
      string[] carridges = extra[1].Split('|');
      for (int i = 0; i < carridges.Length; i++)
      {
        // Carriages are spread evenly: four of them sit at 0, π/2, π and 3π/2. The offset is
        // scaled by half the wheel size on each axis.
        float angle = i * MathHelper.TwoPi / carridges.Length;
        Vector2 offset = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        FerrisWheelCarridge carridge = subentities.addSubentity<FerrisWheelCarridge>(int.Parse(carridges[i]), offset * wheel.size / 2f);
        carridge.attach(wheel.body);
      }
    }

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
