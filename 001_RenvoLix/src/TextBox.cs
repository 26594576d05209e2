/*
 * An entity with its own visual and a Text subentity whose prefab number comes from the EXTRA
 * data. The text is placed at the box's position and size, one DISTANCESTEP further in distance,
 * and getText and setText pass through to it.
 */
using System;

namespace RenvoLix
{
    public class TextBox : Entity
    {
        private Text text;

        private Ec_Subentities subentities;
        private Ec_Visual visual;

        public TextBox(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // Added before the Text is created through it.
            subentities = this.addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            visual = this.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            String[] data = PrefabManager.getPrefab(prefab, "EXTRA");
            text = subentities.addSubentity<Text>(int.Parse(data[0]), this.position);
            text.size = this.size;
            text.distance = this.distance + DISTANCESTEP;
        }

        public String getText()
        {
            return text.getText();
        }

        public void setText(String ntext)
        {
            text.setText(ntext);
        }
    }
}
