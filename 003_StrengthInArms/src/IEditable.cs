/*
 * Editable objects expose a settable position, a read-only distance and kill.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms {
    internal interface IEditable {
        void kill();
        Vector2 position { get; set; }
        float distance { get; }
    }
}
