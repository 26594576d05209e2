/*
 * Menu folder drawn with its prefab's visual; show and hide override the base versions and toggle
 * only that visual.
 */
using RenvoLix;


namespace Strength_In_Arms
{
    public class MenuFolder_Item : MenuFolder
    {
        protected Ec_Visual visual;
        public MenuFolder_Item(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
        }

        public override void show()
        {
            this.visual.show();
        }
        public override void hide()
        {
            this.visual.hide();
        }

    }
}
