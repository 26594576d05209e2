/*
 * A Button subclass that adds nothing; it passes its arguments straight to Button.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Strength_In_Arms
{
    public class SIAButton : Button
    {
        public SIAButton(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }
    }
}
