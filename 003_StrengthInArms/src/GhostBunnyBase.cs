using System;
using System.Linq;

using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// Editor base that positions a GhostBunny
    /// </summary>
    public class GhostBunnyBase : Entity, IEcHandles
    {
        /// <summary>
        /// The bunny is a subentity. It is positioned independently of the base and keeps its place
        /// when the base moves.
        /// </summary>
        private GhostBunny ghostbunny;

        private Ec_Handle handle;

        private Ec_Subentities subentities;
        private Ec_Visual visual;

        /// <summary>
        /// Create the GhostBunnyBase
        /// </summary>
        /// <param name="screen">Screen the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Prefab of the entity handle</param>
        public GhostBunnyBase(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {

            // This is an editor-only anchor. The visual is hidden below, so only its handle is
            // seen.
            handle = addComponent(new Ec_Handle(screen, prefab, this));
            subentities = addComponent(new Ec_Subentities(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");

            // The bunny is created at the base's position. After that, handleCallback never moves
            // it.
            ghostbunny = subentities.addSubentity<GhostBunny>(int.Parse(extra[0]), Vector2.Zero);

            visual.hide();
        }

        /// <summary>
        /// Callback from the handle for when the handle is moved
        /// </summary>
        /// <param name="index">Index of the handle that was moved (Should always be 1)</param>
        /// <param name="point">The new position of the handle</param>
        public void handleCallback(int index, ref Vector2 point)
        {
            // Moving the owner may carry its subentities along. The bunny's position is saved and
            // restored, so only the base moves.
            Vector2 gbpos = ghostbunny.position;
            position = point;
            ghostbunny.position = gbpos;
        }

        void IEcHandles.kill()
        {
            kill();
        }
    }
}
