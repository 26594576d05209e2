/*
 * A Tickbox subclass that adds nothing; it passes its arguments straight to Tickbox.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Strength_In_Arms
{
    public class SIATickbox : Tickbox
    {
        public SIATickbox(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }
    }
}
