/*
 * A static, sensor-only hive creature that owns a fixed swarm of Mechabees. It creates all six
 * bees when it is built and hands each one the hive and the shared bee list. Bees come back
 * through pool, and a repeating Spawn timer revives one pooled bee per tick. A hit plays a Hit
 * animation that blocks further hits until it ends, and death plays a Death animation whose
 * callback finally kills the hive.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenvoLix;
using FarseerGames.FarseerPhysics;

namespace Strength_In_Arms
{
  public class MechabeeHive : Creature, IEditable, IEcAnimation
  {
    private enum Timers
    {
      Invuln,
      Spawn,
    }

    protected Queue<Mechabee> beepool;
    protected List<Mechabee> bees;
    private enum Sounds
    {
      Hit
    }

    private const float BEECOUNT = 6;
    private const float DEFENSE = 10;
    private int idspawn;

    private Ec_Animation animation;
    private Ec_Light light;

    public MechabeeHive(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      body.IsStatic = true;
      this.IsSensor = true;
      this.category = CollisionCategory.Cat6;
      this.collideswith = CollisionCategory.Cat5;
      bees = new List<Mechabee>();
      beepool = new Queue<Mechabee>();

      animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, this));
      light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
      light.syncAnimation(animation);

      String[] extra = PrefabManager.getPrefab(prefab, PrefabManager.EXTRA);
      idspawn = int.Parse(extra[0]);

      for (int i = 0; i < BEECOUNT; i++)
      {
        bees.Add(screen.addEntity<Mechabee>(idspawn, Vector2.Zero));
      }

      // Bees are initialized only after all are created, so each receives the complete list.
      foreach (Mechabee bee in bees)
      {
        bee.init(this, bees);
      }

      timer.start((int)Timers.Spawn);
      visual.syncAnimation(animation);
    }
    public override void delete()
    {
      foreach (Mechabee bee in bees)
      {
        bee.disconnect();
      }
      base.delete();
    }

    /// <summary>
    /// Pooled bees are revived first in, first out.
    /// </summary>
    public void pool(Mechabee bee)
    {
      beepool.Enqueue(bee);
    }

    public override void death()
    {
      animation.playSingle("Death");
      base.death();
    }
    public override bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
    {
      if (!animation.isPlaying("Hit") && !animation.isPlaying("Death"))
      {
        animation.playSingle("Hit");
        sound.play((int)Sounds.Hit);
        // Damage is multiplied by DEFENSE, so 0.05 arrives as 0.5; an ignored hit returns false.
        return base.hit(damage * DEFENSE, force, hitdirection, effect);
      }
      return false;
    }

    #region Timer
    public override void timerCallback(int idtimer)
    {
      switch (idtimer)
      {
        case (int)Timers.Spawn:
          // With an empty pool the tick does nothing but the timer still restarts, so revival
          // resumes as soon as a bee is pooled.
          if (beepool.Count > 0)
          {
            beepool.Dequeue().reanimate();
          }
          timer.start((int)Timers.Spawn);
          break;
      }
    }
    #endregion

    #region Animation callback
    public void animationCallback(string id, float frame)
    {
      switch (id)
      {
        case "Death":
          kill();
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
