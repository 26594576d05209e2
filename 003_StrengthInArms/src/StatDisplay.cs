/*
 * A HUD item that shows a value as "x <value>" in a text subentity placed at the right edge of its
 * sprite.
 */
using RenvoLix;

namespace Strength_In_Arms
{
    class StatDisplay : Entity_HUDItem
    {
        SIAText text;

        Ec_Subentities subentities;
        protected Ec_Visual visual;

        public StatDisplay(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.subentities = base.addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            this.visual = base.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");

            this.text = subentities.addSubentity<SIAText>(int.Parse(extra[0]), Microsoft.Xna.Framework.Vector2.Zero);
            // Right edge relative to the origin, e.g. width 64 with origin.X 0.5 puts the text 32
            // px right of position.
            this.text.position = new Microsoft.Xna.Framework.Vector2(this.size.X * (1 - this.visual.visual.origin.X), 0);
        }

        public void setStat(float value)
        {
            // Infinity is shown as "x ∞" (character 8734); any other value uses the float's
            // default string form for the current culture.
            if (value == float.PositiveInfinity)
            {
                this.text.setText("x " + (char)8734);
            }
            else
            {
                this.text.setText("x " + value);
            }
        }
    }
}
