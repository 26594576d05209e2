/*
 * A pickup that floats without gravity as a sensor touching nothing. When a Player's geometry
 * touches it outside edit mode, it offers its type string to that player. If the player accepts,
 * it plays the collect sound and removes itself. In edit mode it is tinted translucent green and
 * ignores every touch.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
    class Collectable : Entity_Physic, IEditable
    {
        private enum Sounds { Collect };
        private Ec_Animation animation;
        private Ec_Sound sound;
        private Ec_Visual visual;
        private string type;
        /// <summary>
        /// Stops a second contact that arrives before the kill takes effect from offering the item
        /// again.
        /// </summary>
        private bool collected=false;
        private bool editmode = false;
        public Collectable(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            this.body.IgnoreGravity = true;
            this.category = CollisionCategory.Cat4;
            // Assigned to Cat4 but collides with no category, so it only reports contacts and
            // never pushes anything.
            this.collideswith = CollisionCategory.None;
            this.IsSensor = true;

            foreach (Geom f in this.geoms)
            {
                f.OnCollision += new CollisionEventHandler(col);
            }

            this.animation = addComponent(new Ec_Animation(screen, prefab, null));
            this.sound = addComponent(new Ec_Sound(screen, prefab, this));
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
            String[] pre = PrefabManager.getPrefab(prefab, "EXTRA");
            // The type string comes from the prefab's first EXTRA value and is passed unchanged to
            // Player.collect.
            this.type = pre[0];
            this.visual.syncAnimation(animation);

            if(screen.editmode){
                this.editmode = true;
                this.visual.visual.color = new Color(0, 1, 0, 0.5f);
            }
        }

        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            if ((!collected) && (g2.Body.UserData is Player) && !editmode)
            {
                // If collect returns false, the item stays in place and is offered again on later
                // contacts.
                if ((g2.Body.UserData as Player).collect(type))
                {
                    collected = true;
                    sound.play((int)Sounds.Collect);
                    this.kill();
                }
            }
            // The handler returns true whether or not the item was taken.
            return true;
        }
        void IEditable.kill() => base.kill();

        float IEditable.distance => base.distance;
    }
}
