using System.Linq;
using RenvoLix;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms {
    /// <summary>
    /// Objects the player can take hold of through a physics joint.
    /// </summary>
    public interface IEcGrabbable {
        /// <returns>The body that should be grabbed. In most cases, will return the body of the object, but in some, for example, that of Player its Arms.</returns>
        Body getBody();
        /// <param name="point">The point to check for</param>
        /// <returns>The point on this object closest to the given point</returns>
        Vector2 getNearestPoint(Vector2 point);
        /// <returns>True if this grabbable can be grabbed at the moment</returns>
        bool canGrab();
        /// <param name="player">The position of the player</param>
        /// <param name="aim">The direction the player is facing</param>
        /// <param name="maxdist">The maximum possible distance from the player</param>
        /// <returns>The position on this grabbable that the player naturally grabs</returns>
        Vector2 getGrabPos(Vector2 player, Vector2 aim, float maxdist);
        /// <summary>
        /// Makes the actual Joint-Grab request
        /// </summary>
        /// <returns>True if successfully grabbed, false if otherwise</returns>
        bool grab(Entity grabber);
        /// <summary>
        /// Releases the current grab
        /// </summary>
        void release();
    }
}
