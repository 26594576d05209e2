/*
 * HUD bar whose sprite colour shows a fraction. EXTRA[0] and EXTRA[1] give the full and empty
 * colours as Vector4 text, and setValue blends between them: 0 gives the empty colour, 1 the full
 * one and 0.5 the midpoint.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class MeterBar : Entity_HUDItem
    {
        Color fullcolor;
        Color emptycolor;

        protected Ec_Visual visual;

        public MeterBar(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            fullcolor = new Color(Helper.ParseV4(extra[0]));
            emptycolor = new Color(Helper.ParseV4(extra[1]));

            visual.visual.color = fullcolor;
        }

        public void setValue(float value)
        {
            visual.visual.color = Color.Lerp(emptycolor, fullcolor, value);
        }
    }
}
