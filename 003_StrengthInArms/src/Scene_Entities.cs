/*
 * Editor-placeable static scenery grabbable by players: a Shimmy bar stretched between two handles
 * and a Checkpoint. Both are category 14 and collide with nothing. The Shimmy keeps its position,
 * rotation and length derived from its two handle points, and it saves and loads those handles
 * through EntityState's extra array. Grabbing a Checkpoint registers it with the game screen
 * before normal grab handling.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics;
using RenvoLix;
using Pheremone_Engine;

namespace Strength_In_Arms
{
    class Shimmy : Entity_Grabbable, IEcGrabbable, IEcHandles
    {
        Ec_Grabbable grabbable;
        Ec_Handle handle;

        Ec_Visual visual;

        public Shimmy(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            body.IsStatic = true;
            category = CollisionCategory.Cat14;
            collideswith = CollisionCategory.None;

            grabbable = addComponent(new Ec_Grabbable(screen, prefab, this));
            handle = addComponent(new Ec_Handle(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            visual.visual.flux();
        }

        /// <summary>
        /// Handles must be restored from extra[0] before the base load; the as cast yields null if
        /// that slot is not a Vector2 array.
        /// </summary>
        public override void load(EntityState state)
        {
            handle.load(state.extra[0] as Vector2[]);
            base.load(state);
        }

        /// <summary>
        /// Updates the dragged handle, then puts the entity at the midpoint, turns it along h1→h2
        /// and sets its width to their distance while keeping the height: h1 = (0, 0), h2 = (100,
        /// 0) gives position (50, 0), width 100.
        /// </summary>
        public void handleCallback(int index, ref Vector2 point)
        {
            Vector2 h1 = handle.getHandlePosition(1);
            Vector2 h2 = handle.getHandlePosition(2);
            switch (index)
            {
                case 1:
                    h1 = point;
                    break;
                case 2:
                    h2 = point;
                    break;
            }
            position = (h1 + h2) / 2.0f;
            rotation = Helper.vector2ToAngle(h2 - h1);
            size = new Vector2(Vector2.Distance(h1, h2), size.Y);
            handle.setHandlePosition(1, h1);
            handle.setHandlePosition(2, h2);
        }

        public override EntityState save()
        {
            // Saves only id, position and handles; rotation and size are rebuilt from the handles
            // on load.
            return new EntityState(id, position, new object[] { handle.save() });
        }

        #region IEcHandles members

        void IEcHandles.kill()
        {
            base.kill();
        }
        #endregion
    }

    public class Checkpoint : Entity_Grabbable, IEcGrabbable
    {
        Ec_Animation animation;
        Ec_Grabbable grabbable;
        Ec_Sound sound;
        Ec_Visual visual;

        public Checkpoint(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            body.IsStatic = true;
            category = CollisionCategory.Cat14;
            collideswith = CollisionCategory.None;

            animation = addComponent(new Ec_Animation(screen, prefab, null));
            grabbable = addComponent(new Ec_Grabbable(screen, prefab, this));
            sound = addComponent(new Ec_Sound(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            visual.syncAnimation(animation);
            visual.visual.flux();    
        }

        /// <summary>
        /// Only turning a checkpoint on plays a sound; deactivate just switches the animation.
        /// </summary>
        public void activate()
        {
            animation.play("On", "", true);
            sound.play((int)Sounds.Activate);
        }

        public void deactivate()
        {
            animation.play("Off", "", true);
        }

        public override bool grab(Entity grabber)
        {
            (screen as ScreenPhysic_Game).setCheckpoint(this);
            return base.grab(grabber);
        }

        enum Sounds
        {
            Activate
        }
    }
}
