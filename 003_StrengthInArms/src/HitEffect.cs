/*
 * Hit modifiers where each value is a distinct bit, so they combine bitwise.
 */
namespace Strength_In_Arms {
    public enum HitEffect {
        None = 0,
        Unblockable = 1,
        Knockback = 2,
        Stun = 4,
    }
}
