/*
 * Exposes position, rotation and kill, while handleCallback gets an index and a by-ref point that
 * it may alter.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms {
    public interface IEcHandles {
        void kill();
        void handleCallback(Int32 index, ref Vector2 point);

        Vector2 position { get; set; }
        float rotation { get; set; }
    }
}
