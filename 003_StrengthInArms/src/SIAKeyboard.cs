/*
 * Keyboard subclass that adds nothing and only passes its constructor arguments to Keyboard.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class SIAKeyboard : Keyboard
    {
        public SIAKeyboard(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }
    }
}
