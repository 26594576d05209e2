/*
 * A static, rotatable trampoline that launches whatever touches it along its facing. Editor handle
 * 1 sets the rotation, and handle 2 sets the launch speed needed to reach the handle's height.
 * Both handle points are saved in the entity state and restored by load. On collision the other
 * body's velocity along the facing is replaced by the bounce speed, with an animation and sound.
 */
using System;
using Microsoft.Xna.Framework;
using RenvoLix;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
  class Trampoline : Entity_Physic, IEditable, IEcHandles
  {
    private enum Sounds
    {
      Bounce,
    }
    private const int HANDLEROTDIST = 100;
    private const float MINBOUNCE = 0.5f;
    private const float MAXBOUNCE = 1.2f;

    private Ec_Animation animation;
    private Ec_Handle handle;
    private Ec_Sound sound;
    private Ec_Visual visual;

    private float bounce = 1f;

    public Trampoline(Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
    {
      body.IsStatic = true;
      this.category = CollisionCategory.Cat4;
      this.collideswith = CollisionCategory.None;

      foreach (Geom geom in geoms)
      {
        geom.OnCollision += new CollisionEventHandler(col);
      }

      animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, null));
      handle = addComponent<Ec_Handle>(new Ec_Handle(screen, prefab, this));
      sound = addComponent<Ec_Sound>(new Ec_Sound(screen, prefab, this));
      visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

      visual.syncAnimation(animation);
    }

    public override void load(EntityState state)
    {
      base.load(state);
      if (state.extra != null)
        handle.load(state.extra[0] as Vector2[]);
    }
    
    #region FarseerPhysics callback
    public bool col(Geom g1, Geom g2, ContactList cl)
    {
      Vector2 direction = Helper.angleToVector2(rotation - MathHelper.PiOver2);
      // Adding direction × speed removes the body's velocity along the facing and leaves exactly
      // bounce there, while sideways motion is kept. Example: arriving at −3 along it with bounce
      // 1 gives speed 4, leaving 1.
      float speed = Vector2.Dot(- g2.Body.LinearVelocity, direction) + bounce;
      g2.Body.LinearVelocity += direction * speed;
      animation.playSingle("Bounce");
      sound.play((int)Sounds.Bounce);
      return true;
    }
    #endregion
    #region Handle callback
    public void handleCallback(int index, ref Vector2 point)
    {
      switch (index)
      {
        case 1:
          {
            float angle = Helper.vector2ToAngle(point - position);

            // Offsetting by π/2 makes rotation − π/2, the launch direction, point at the handle,
            // which is then snapped to HANDLEROTDIST away.
            rotation = angle + MathHelper.PiOver2;
            point = position + Helper.angleToVector2(angle) * HANDLEROTDIST;
            break;
          }
        case 2:
          {
            float length = Vector2.Distance(position, point);
            // The handle's distance is read as a height h and turned into the launch speed √(2gh),
            // then clamped. The handle is then put back at the height the clamped speed reaches,
            // v²/(2g), along the launch direction.
            bounce = (float)Math.Sqrt(length * 2 * Screen_Physic.GRAVITY);
            bounce = MathHelper.Clamp(bounce, MINBOUNCE, MAXBOUNCE);
            point = position + Helper.angleToVector2(rotation - MathHelper.PiOver2) * ((bounce * bounce) / (Screen_Physic.GRAVITY * 2f));
            break;
          }
      }
    }
    #endregion

    public override EntityState save()
    {
      return new EntityState(id, position, new object[] { handle.save() });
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
    #region IEcHandles
    void IEcHandles.kill()
    {
      base.kill();
    }
    #endregion
  }
}
