using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    /// <summary>
    /// A user's cursor on a menu screen. It selects a form by pointing at it or by direction from
    /// the selected one, as Keyboard does with its keys, hands the form control on Primary and
    /// sends "Cancel" on Duck. EXTRA field 0 is the Cursor prefab drawn at the pointer.
    /// </summary>
    public class MenuSelector : Entity, IEcControlled
    {
        Ec_Controlled controlled;
        Ec_Subentities subentities;
        Cursor cursor;
        Entity_Form selected;

        public MenuSelector(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            controlled = addComponent<Ec_Controlled>(new Ec_Controlled(screen, prefab, this));
            subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            cursor = subentities.addSubentity<Cursor>(int.Parse(PrefabManager.getPrefab(prefab, "EXTRA")[0]), position);
        }

        public void select(Entity_Form form)
        {
            if (form == selected)
                return;
            if (selected != null)
                selected.deselect();
            selected = form;
            if (selected != null)
            {
                selected.select();
                if (selected.distance < 3)
                    position = selected.position;
            }
        }

        /// <summary>
        /// Selects the nearest form within 30 degrees (failing that, 90) either side of the direction
        /// (radians, 0 is right, π/2 down) from the selected one. With nothing selected, the form
        /// nearest to the selector is taken.
        /// </summary>
        public void scroll(float direction)
        {
            if (selected == null || selected.isKilled())
            {
                selected = null;
                select(screen.getSinglePoint<Entity_Form>(position, null, new List<Entity_Form>()));
                return;
            }

            if (selected.distance >= 3)
            {
                // A window-space form (a scroll arrow) stays selected: the selector's place steps
                // from the form it is on to the next one, and the camera follows.
                Entity_Form here = screen.getSinglePoint<Entity_Form>(position, 0, new List<Entity_Form>());
                Entity_Form step = screen.getSingleDirection<Entity_Form>(position, null, new List<Entity_Form>() { here }, direction, MathHelper.PiOver4 * 4 / 3);
                if (step != null)
                    position = step.position;
                return;
            }

            // With nothing in the 60 degree cone, the nearest form within 90 degrees either side is
            // taken, so forms off the rows and columns (the options tickbox) can be reached.
            Entity_Form next = screen.getSingleDirection<Entity_Form>(selected.position, null, new List<Entity_Form>() { selected }, direction, MathHelper.PiOver4 * 4 / 3)
                ?? screen.getSingleDirection<Entity_Form>(selected.position, null, new List<Entity_Form>() { selected }, direction, MathHelper.Pi);
            if (next != null)
                select(next);
        }

        /// <summary>
        /// The form under the pointer, each form tested in its own plane.
        /// </summary>
        Entity_Form pointedAt(InputState input)
        {
            foreach (Entity_Form form in screen.getAll<Entity_Form>(new List<Entity_Form>()))
            {
                Vector2 point = input.getPoint(form.distance);
                if (form.getNearestPoint(point) == point)
                    return form;
            }
            return null;
        }

        public override bool update(long ms)
        {
            InputState input = controlled.getState();

            if (controlled.user != null && controlled.getPuppet() == null)
            {
                if (controlled.user.input.pointmode == Input.PointMode.Point)
                {
                    cursor.position = input.getPoint(cursor.distance);
                    if (input.pointupdated)
                    {
                        Entity_Form form = pointedAt(input);
                        if (form != null)
                            select(form);
                    }
                }

                if (input.getDigitalState(Input_Digital.Up) == Input_Digital_State.press)
                    scroll(-MathHelper.PiOver2);
                if (input.getDigitalState(Input_Digital.Down) == Input_Digital_State.press)
                    scroll(MathHelper.PiOver2);
                if (input.getDigitalState(Input_Digital.Left) == Input_Digital_State.press)
                    scroll(MathHelper.Pi);
                if (input.getDigitalState(Input_Digital.Right) == Input_Digital_State.press)
                    scroll(0);

                if (input.getDigitalState(Input_Digital.Primary) == Input_Digital_State.press && selected != null && !selected.isKilled())
                    controlled.possess(selected.getControl());
                else if (input.getDigitalState(Input_Digital.Duck) == Input_Digital_State.press)
                    screen.message("Cancel", null);
            }

            return base.update(ms);
        }

        #region IEcControlled
        public Ec_Controlled getControl()
        {
            return controlled;
        }

        public void owned(User user)
        {
            cursor.init(user.color);
            if (user.input.pointmode != Input.PointMode.Point)
                cursor.hide();
        }

        public void disowned()
        {
            cursor.hide();
        }

        public InputState syphonInput(ref InputState input)
        {
            return new InputState();
        }
        #endregion
    }
}
