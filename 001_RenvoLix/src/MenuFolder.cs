/*
 * Abstract MenuElement subtype that only passes its constructor arguments to the base.
 */
namespace RenvoLix
{
    public abstract class MenuFolder : MenuElement
    {
        public MenuFolder(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
        }
    }
}
