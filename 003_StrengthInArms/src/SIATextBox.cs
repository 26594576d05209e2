/*
 * Text box with no added behaviour; it passes its screen, parent and prefab on to TextBox.
 */
using RenvoLix;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Strength_In_Arms
{
    public class SIATextBox : TextBox
    {

        public SIATextBox(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
		}
    }
}
