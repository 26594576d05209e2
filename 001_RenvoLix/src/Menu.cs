/*
 * Base for a controller-driven menu whose rows stack vertically around its position, easing toward
 * the selected row and shrinking with distance from it. The constructor builds a title Text and,
 * from the prefab's MENU entry, one initial row, and addRow appends more. Each update reads the
 * controlling input, moves the row index or scrolls the current row, then lays out and updates
 * every row from the eased index. Confirming notifies an IHasMenu parent and drops control, and
 * every selection change rewrites the label with the current element's text.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace RenvoLix
{
    public abstract class Menu : Entity, IEcControlled
    {
        private const float MENUSPEED = 200;


        private List<MenuRow> rows;
        private int index = 0;
        /// <summary>
        /// A fractional copy of index used only for layout. It trails index and is shifted by
        /// rows.Count when the index wraps.
        /// </summary>
        private float indexgrad = 0;
        protected bool wrap;

        protected Ec_Controlled controlled;
        protected Ec_Subentities subentities;
        protected Ec_Visual visual;
        protected float falloff = 0.5f;

        Text label;

        public Menu(Screen screen, Entity parent, int prefab) : base(screen,parent, prefab)
        {
            controlled = addComponent<Ec_Controlled>(new Ec_Controlled(screen, prefab, this));
            subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "MENU");

            // extra[0] is the label's Text prefab, placed one menu height above the menu. extra[1]
            // lists element prefab ids separated by '|' that form a single first row, and an empty
            // value leaves the menu with no rows.
            label = subentities.addSubentity<Text>(int.Parse(extra[0]), new Vector2(0, -size.Y));

            rows = new List<MenuRow>();
            if (!extra[1].Equals(""))
            {
                string[] tmprow = extra[1].Split('|');
                MenuRow row = new MenuRow();
                foreach(String s in tmprow)
                {
                    MenuElement el = subentities.addSubentity<MenuElement>(int.Parse(s), Vector2.Zero);
                    row.addElement(el);
                }
                addRow(row);
            }
        }

        public void addRow(MenuRow row)
        {
            // wrap and falloff are copied when the row is added, so later changes to these menu
            // fields do not reach rows already added.
            row.wrap = wrap;
            row.falloff = falloff;
            rows.Add(row);

            select();
        }

        public MenuElement getCurrentElement()
        {
            return rows[index].getCurrentItem();
        }

        public void show()
        {
            visual.show();
            foreach (Entity e in subentities)
            {
                if (e is Text)
                    (e as Text).show();
                if (e is MenuElement)
                    (e as MenuElement).show();
            }
        }

        public void hide()
        {
            visual.hide();
            foreach (Entity e in subentities)
            {
                if (e is Text)
                    (e as Text).hide();
                if (e is MenuElement)
                    (e as MenuElement).hide();
            }
        }

        protected virtual void activate()
        {
            if (parent is IHasMenu)
                (parent as IHasMenu).menuCallback(this);
            // Control is released after the callback, so a confirmed menu stops reading input.
            controlled.disconnect();
        }

        protected virtual void select()
        {
            label.setText(getCurrentElement().getText());
        }

        public override bool update(long ms)
        {
            InputState input = controlled.getState();
            if (input.getDigitalState(Input_Digital.Up) == Input_Digital_State.press)
            {
                if (rows.Count > 1)
                {
                    // Without wrap the index stays at 0. With wrap it drops to -1 and is folded to
                    // the last row just below.
                    if (index > 0 || wrap)
                    {
                        index--;
                    }
                    if (index < 0)
                    {
                        index = rows.Count - 1;
                        // Shifting indexgrad by the row count keeps the animation one step long.
                        // With 3 rows, going up from row 0 sets index to 2 and indexgrad to 3,
                        // which then eases from 3 to 2 instead of sweeping back across every row.
                        indexgrad += rows.Count;
                    }
                    select();
                }
            }
            if (input.getDigitalState(Input_Digital.Down) == Input_Digital_State.press)
            {
                if (rows.Count > 1)
                {
                    if (index < rows.Count - 1 || wrap)
                    {
                        index++;
                    }
                    if (index > rows.Count - 1)
                    {
                        index = 0;
                        indexgrad -= rows.Count;
                    }
                    select();
                }
            }
            if (input.getDigitalState(Input_Digital.Left) == Input_Digital_State.press)
            {
                rows[index].scrollLeft();
                select();
            }
            if (input.getDigitalState(Input_Digital.Right) == Input_Digital_State.press)
            {
                rows[index].scrollRight();
                select();
            }
            if (input.getDigitalState(Input_Digital.Primary) == Input_Digital_State.press)
            {
                activate();
            }
            if (input.getDigitalState(Input_Digital.Duck) == Input_Digital_State.press)
            {
                controlled.disconnect();
            }

            // Exponential easing: each update closes ms/200 of the remaining gap, so a 16 ms
            // update moves the eased index 8% closer.
            indexgrad += (index - indexgrad) * ms / MENUSPEED;

            // Folds the eased position into the -1..rows.Count range, as MenuRow does, so row
            // offsets stay within one cycle and a row reached by wrapping eases in from either end.
            float diff = indexgrad;
            while (diff < -1)
                diff += rows.Count;
            while (diff > rows.Count)
                diff -= rows.Count;



            for (int i = 0; i < rows.Count; i++)
            {
                // Rows lie size.Y apart. The factor 1 - |ycurr * falloff|, clamped at 0, sets each
                // row's size: with the default falloff of 0.5, a row one step away is half size
                // and a row two steps away vanishes.
                float ycurr = i - diff;

                rows[i].position = position + new Vector2(0, size.Y * ycurr);
                rows[i].size = size * Helper.scaleToFit(size, size* Math.Max(0, 1f - Math.Abs(ycurr * falloff )));
                
               rows[i].update(ms);
            }

            return base.update(ms);
        }

        public override EntityState save()
        {
            // Menus contribute no saved state.
            return null;
        }

        public Ec_Controlled getControl()
        {
            return controlled;
        }

        public void owned(User user)
        {
            visual.visual.color = user.color;
            show();
        }
        public void disowned()
        {
            hide();
        }

        public InputState syphonInput(ref InputState input)
        {
            // Returns a fresh InputState and leaves the passed input untouched.
            return new InputState();
        }
    }
}
