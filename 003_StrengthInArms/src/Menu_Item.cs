/*
 * Hidden menu of item entries. loadItems adds a MenuItem_Item, built from the EXTRA id, for every
 * prefab with an EDITOR segment in the given pack range, one row per pack.
 */
using RenvoLix;


namespace Strength_In_Arms
{
    public class Menu_Item : Menu
    {
        int iditem;
        public Menu_Item(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");
            iditem = int.Parse(data[0]);
            base.hide();
        }

        public void loadItems(int minid, int maxid)
        {
            Pack[] packs = PrefabManager.getPacks(minid, maxid);
            foreach (Pack pack in packs)
            {
                MenuRow row = new MenuRow();

                Prefab[] prefabs = pack.getPrefabs();
                foreach (Prefab itemprefab in prefabs)
                {
                    if (itemprefab.hasSegment("EDITOR"))
                    {
                        MenuItem_Item item = subentities.addSubentity<MenuItem_Item>(iditem, this.position);
                        item.setItem(itemprefab.getId());

                        row.addElement(item);
                    }
                }

                // A pack with no EDITOR prefabs adds no empty row.
                if (row.count > 0)
                {
                    addRow(row);
                }
            }
            // Hidden again after filling, so loading items never shows the menu.
            base.hide();
        }
    }
}
