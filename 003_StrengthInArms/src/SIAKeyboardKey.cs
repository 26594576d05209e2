/*
 * Subclass of KeyboardKey that passes its constructor arguments through unchanged.
 */
using RenvoLix;

namespace Strength_In_Arms {
    public class SIAKeyboardKey : KeyboardKey {

        public SIAKeyboardKey(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab) {

        }
    }
}
