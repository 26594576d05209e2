/*
 * Text subclass with no behaviour of its own, which the menu screens create to show strings.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Strength_In_Arms
{
    public class SIAText : Text
    {
        public SIAText(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }
    }
}
