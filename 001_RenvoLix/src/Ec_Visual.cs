/*
 * Owns an entity's drawable. The constructor builds a sprite from the prefab's VISUAL record and
 * registers it with the screen. Update passes time to it, show and hide switch its draw flag, and
 * delete releases it and takes it off the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    /// <summary>
    /// A 'visual' component. A wrapper for a Visual and its draw state.
    /// </summary>
    public class Ec_Visual : Ec
    {
        private Entity entity;
        public Visual visual;

        public Ec_Visual(Screen screen, int prefab, Entity entity)
            : base(screen)
        {
            this.entity = entity;
            // The record must hold at least four fields, read as sprite id, subimage, origin and
            // resize; fewer throws when indexed.
            string[] data = PrefabManager.getPrefab(prefab, "VISUAL");
            visual = SpriteManager.makeSprite(entity, int.Parse(data[0]));
            visual.subimage = data[1];
            visual.origin = Helper.parseV2(data[2]);
            visual.resize = Helper.parseV2(data[3]);
            screen.addVisual(visual);
        }

        public override void delete()
        {
            visual.delete();
            screen.removeVisual(visual);
        }

        public override void setDistance(float distance)
        {
            // The draw distance is changed by taking the visual off the screen and adding it back
            // with the new value.
            screen.removeVisual(visual);
            screen.addVisual(visual, distance);
        }

        public void show()
        {
            visual.shoulddraw = true;
        }

        public void hide()
        {
            visual.shoulddraw = false;
        }

        public void syncAnimation(Ec_Animation animation)
        {
            // Only animated visuals can follow an Ec_Animation; for any other visual this does
            // nothing.
            if (visual is Visual_Animation)
            {
                (visual as Visual_Animation).setSyncAnimation(animation);
            }
        }

        public override void update(long ms)
        {
            visual.update(ms);
        }
    }
}
