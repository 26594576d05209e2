using System.Linq;
using Microsoft.Xna.Framework;
using RenvoLix;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace Strength_In_Arms
{
    /// <summary>
    /// An Ec that makes an entity grabbable
    /// The entity registers itself with the screen's list of grabbables
    /// and the Ec forwards grab requests to the entity
    /// </summary>
    public class Ec_Grabbable: Ec
    {
        //Entity that is wrapped 
        private IEcGrabbable entity;

        /// <summary>
        /// Construct the Ec
        /// </summary>
        /// <param name="screen"></param>
        /// <param name="prefab"></param>
        /// <param name="entity"></param>
        public Ec_Grabbable(ScreenPhysic_Game screen, int prefab, IEcGrabbable entity)
            : base(screen)
        {
            this.entity = entity;
            // Registration in the constructor makes the entity grabbable as soon as the Ec exists.
            screen.addGrabbable(entity);
        }

        /// <summary>
        /// On delete remove from list of grabbables
        /// </summary>
        public override void delete()
        {
            (screen as ScreenPhysic_Game).removeGrabbable(entity);
        }

        /// <summary>
        /// Get grab information for the point nearest to the given point
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Grab getGrab(Vector2 point)
        {
            // The grab point is whatever the entity reports as nearest to the given point.
            return new Grab()
            {
                entity = entity,
                position = entity.getNearestPoint(point),
            };
        }

        /// <summary>
        /// Whether the entity can be grabbed right now
        /// </summary>
        /// <returns></returns>
        public bool canGrab()
        {
            return entity.canGrab();
        }

        /// <summary>
        /// Grab the entity
        /// </summary>
        /// <param name="grabber"></param>
        /// <returns></returns>
        public bool grab(Entity grabber)
        {
            return entity.grab(grabber);
        }

        /// <summary>
        /// Release the entity
        /// </summary>
        public void release()
        {
            entity.release();
        }

        /// <summary>
        /// All grab behaviour is event-driven, so updates do nothing.
        /// </summary>
        public override void update(long ms)
        {
        }
    }
}
