/*
 * MenuSelector subclass whose constructor only forwards its arguments to the base.
 */
using RenvoLix;

namespace Strength_In_Arms
{
    public class SIAMenuSelector : MenuSelector
    {
        public SIAMenuSelector(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }
    }
}
