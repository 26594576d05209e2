/*
 * A menu entry for the editor that carries a tool id read from its prefab's first EXTRA value;
 * show and hide just toggle its visual.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using RenvoLix;

namespace Strength_In_Arms
{
    public class MenuItem_Editor : MenuItem
    {
        public int idtool;
        private Ec_Visual visual;
        public MenuItem_Editor(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.visual = this.addComponent(new Ec_Visual(screen, prefab, this));
            String[] pre = PrefabManager.getPrefab(prefab, "EXTRA");
            // int.Parse throws if EXTRA[0] is not an integer.
            this.idtool = int.Parse(pre[0]);
        }
        public override void show()
        {
            this.visual.show();
        }
        public override void hide()
        {
            this.visual.hide();
        }
    }
}
