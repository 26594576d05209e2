/*
 * An editor tool that stamps copies of an item chosen from a menu. The constructor fills a menu
 * subentity with items in an id range. menuCallback replaces the preview stamp with the chosen
 * item, and primary spawns that item at the tool's ray. update keeps the preview on the tool and
 * the menu on the editor.
 */
using RenvoLix;

namespace Strength_In_Arms
{
    public class EditorTool_Stamp : EditorTool, IHasMenu
    {
        Stamp stamp;
        Menu_Item itemmenu;

        int idstamp;

        Ec_Subentities subentities;
        Ec_Visual visual;

        public EditorTool_Stamp(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.subentities = base.addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
            this.visual = base.addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            this.itemmenu = subentities.addSubentity<Menu_Item>(int.Parse(extra[0]), this.position);
            this.idstamp = int.Parse(extra[1]);

            // EXTRA[2] and EXTRA[3] bound the item ids; on a level screen both move by world ×
            // 10000, e.g. world 2 turns 5..20 into 20005..20020.
            int min = int.Parse(extra[2]);
            int max = int.Parse(extra[3]);

            if (screen is ScreenGame_Level)
            {
                min = min + ((ScreenGame_Level)screen).world * 10000;
                max = max + ((ScreenGame_Level)screen).world * 10000;
            }

            this.itemmenu.loadItems(min, max);
        }

        public void menuCallback(Menu menu)
        {
            // The previous preview is killed first, so at most one stamp exists at a time.
            if (this.stamp != null)
            {
                this.stamp.kill();
            }

            this.stamp = this.subentities.addSubentity<Stamp>(this.idstamp, this.position);
            // The cast assumes the menu's current element is a MenuItem_Item; any other element
            // type makes this call fail.
            this.stamp.loadItem((this.itemmenu.getCurrentElement() as MenuItem_Item).iditem);
        }

        public override void primary(Input_Digital_State state)
        {
            // Only "press" places an item, and nothing is placed until a menu choice has created a
            // stamp.
            if (state == Input_Digital_State.press && this.stamp != null)
            {
                this.screen.addEntity<Entity>(this.stamp.iditem, this.ray);
            }
        }

        public override void secondary(Input_Digital_State state)
        {
            // Passes control to the item menu through the parent, which must be an Editor.
            if (state == Input_Digital_State.down)
            {
                ((Editor)this.parent).possess(this.itemmenu);
            }
        }

        public override bool update(long ms)
        {
            if (this.stamp != null)
            {
                this.stamp.position = this.position;

            }

            this.itemmenu.position = this.parent.position;

            return base.update(ms);
        }
    }
}
