/*
 * An input box that adds nothing to InputBox; its constructor only passes its arguments on.
 */
namespace Strength_In_Arms
{
    using RenvoLix;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class SIAInputBox : InputBox
    {
        public SIAInputBox(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            
        }
    }
}
