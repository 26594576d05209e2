/*
 * A key entity made of its own visual plus a Text subentity whose prefab number comes from the
 * EXTRA data. The text shares the key's position and size and sits one DISTANCESTEP further in
 * distance. show and hide act on both, while selection toggles flux on the key's visual only.
 */
using System;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public class KeyboardKey : Entity
    {
        private Text vistext;

        private Ec_Subentities subentities;
        private Ec_Visual visual;

        public KeyboardKey(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // The subentity component is added first because the text is created through it below.
            subentities = this.addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            visual = this.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            String[] data = PrefabManager.getPrefab(prefab, "EXTRA");
            vistext = subentities.addSubentity<Text>(int.Parse(data[0]), this.position);
            vistext.size = this.size;
            vistext.distance = this.distance + DISTANCESTEP;
        }

        public String getText()
        {
            return vistext.getText();
        }
        public void setText(String text)
        {
            vistext.setText(text);
        }

        public void show()
        {
            visual.show();
            vistext.show();
        }

        public void hide()
        {
            visual.hide();
            vistext.hide();
        }

        public virtual void selected()
        {
            visual.visual.flux();
        }

        public virtual void deselect()
        {
            visual.visual.endFlux();
        }
    }
}
