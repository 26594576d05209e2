/*
 * Subclass of SliderBar that forwards its constructor arguments and adds nothing.
 */
using RenvoLix;

namespace Strength_In_Arms {
    public class SIASliderBar : SliderBar {
        public SIASliderBar(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab) {

        }
    }
}
