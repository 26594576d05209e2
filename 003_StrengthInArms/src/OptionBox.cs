/*
 * A GUI control that cycles through a list of options and reports each choice to the screen. The
 * constructor builds the list: "None" with id 0 comes first, then each prefab with an SITEM
 * segment in the packs between MINID and MAXID. Left and Right step through the list with
 * wraparound, update the text, and send the EXTRA message flag with the chosen id. Primary
 * disconnects the controller. setIndex selects an item by id from outside.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
    /// <summary>
    /// Option box that can be used to set properties on the gui
    /// </summary>
    public class OptionBox: Entity_Form
    {
        //magic to detect first alias and last alias
        private const int MINID = 16900;
        /// <summary>
        /// Bounds passed to getPacks to collect the selectable item prefabs.
        /// </summary>
        private const int MAXID = 16999;

        private int index;
        private OptionBoxItem[] items;
        private string message;
        private Text text;
        private Ec_Subentities subentities;

        public OptionBox(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            string[] segment_extra = PrefabManager.getPrefab(prefab, "EXTRA");
            // EXTRA[0] is the message flag sent to the screen, and EXTRA[1] is the prefab id of
            // the text subentity.
            message = segment_extra[0];
            text = subentities.addSubentity<Text>(int.Parse(segment_extra[1]), Vector2.Zero);
            //grab options
            List<OptionBoxItem> t_items = new List<OptionBoxItem>();
            // "None" is always added first, so the list has at least one item and index 0 is
            // valid.
            t_items.Add(new OptionBoxItem("None", 0));
            Pack[] packs = PrefabManager.getPacks(MINID, MAXID);
            foreach (Pack pack in packs)
            {
                foreach (Prefab p in pack.getPrefabs())
                {
                    if (p.hasSegment("SITEM"))
                    {
                        string[] base_segment = p.getSegment("BASE");
                        string[] sitem_segment = p.getSegment("SITEM");
                        // The display name comes from SITEM[0] and the id from BASE[0]; int.Parse
                        // throws if that value is not a number.
                        t_items.Add(new OptionBoxItem(sitem_segment[0], int.Parse(base_segment[0])));
                    }
                }
            }
            items = t_items.ToArray();
            setText();
        }

        /// <summary>
        /// Sets the current index based on the Id of the desired item
        /// </summary>
        /// <param name="id"></param>
        public void setIndex(int id)
        {
            // No break: with duplicate ids the last match wins, and an unknown id leaves index
            // unchanged.
            for (int i = 0; i < items.Length; i++)
            {
                if(items[i].id == id)
                {
                    index = i;
                }
            }
            setText();
        }
        /// <summary>
        /// Sets the text based on the current index
        /// </summary>
        private void setText()
        {
            if (items.Length > 0)
            {
                text.setText(items[index].name);
            }
        }

        public override bool update(long ms)
        {
            InputState state = controlled.getState();
            if (state.getDigitalState(Input_Digital.Left) == Input_Digital_State.press)
            {
                // Wraps around: pressing Left at index 0 selects the last item.
                index--;
                if (index < 0)
                {
                    index = items.Length - 1;
                }
                setText();
                // The screen gets the new item's id under the configured flag, so it can apply the
                // option at once.
                screen.message(message, items[index].id);
            }
            if (state.getDigitalState(Input_Digital.Right) == Input_Digital_State.press)
            {
                // Wraps around: pressing Right at the last item returns to index 0.
                index++;
                if (index > items.Length - 1)
                {
                    index = 0;
                }
                setText();
                screen.message(message, items[index].id);
            }
            // Primary hands control back to the selector.
            if (state.getDigitalState(Input_Digital.Primary) == Input_Digital_State.press)
                controlled.disconnect();
            return base.update(ms);
        }
    }
}
