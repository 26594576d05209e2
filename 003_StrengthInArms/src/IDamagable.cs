/*
 * Implementers take a hit from damage, force, direction and effect, returning a bool.
 */
using Microsoft.Xna.Framework;

namespace Strength_In_Arms {
    interface IDamagable {
        bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect);
    }
}
