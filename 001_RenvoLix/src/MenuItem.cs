/*
 * Abstract MenuElement subtype with no members of its own; its constructor only forwards screen,
 * parent and prefab to the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RenvoLix
{
    public abstract class MenuItem : MenuElement
    {
        public MenuItem(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }
    }
}
