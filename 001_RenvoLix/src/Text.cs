/*
 * An entity that shows a string through its visual, storing the text as the visual's subimage.
 * show and hide pass straight through to the visual.
 */
using System;

namespace RenvoLix
{
    public class Text : Entity
    {
        private Ec_Visual visual;

        public Text(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            visual = this.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }

        public String getText()
        {
            return visual.visual.subimage;
        }

        public void setText(String text)
        {
            visual.visual.subimage = text;
        }

        public void show()
        {
            visual.show();
        }

        public void hide()
        {
            visual.hide();
        }
    }
}
