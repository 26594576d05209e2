/*
 * The body a vulture leaves behind: it plays its Death animation as soon as it is created, and its
 * light and sprite follow that animation. Contact with a geom that has both collision and response
 * enabled and is not in collision group 1 starts the Explode animation. The Explode animation
 * callback then kills the entity.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
    public class VultureCorpse : Entity_Physic, IEcAnimation
    {
        private FixedAngleJoint upright;
        private Ec_Animation animation;
        private Ec_Light light;
        private Ec_Visual visual;
        public VultureCorpse(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            this.category = CollisionCategory.Cat6;
            // Assigned to Cat6 and colliding only with Cat3.
            this.collideswith = CollisionCategory.Cat3;
            foreach (Geom f in this.geoms)
            {
                f.OnCollision += new CollisionEventHandler(col);
            }
            this.animation = addComponent(new Ec_Animation(screen, prefab, this));
            this.light = addComponent(new Ec_Light(screen, prefab, this));
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
            this.light.syncAnimation(animation);
            this.visual.syncAnimation(animation);
            // The fixed angle joint keeps the body from rotating while it falls and collides.
            upright = JointFactory.Instance.CreateFixedAngleJoint(screen.physics, this.body);
            this.animation.play("Death", "", true);
        }

        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            // Geoms in collision group 1, and those with collision or response turned off, leave
            // the corpse untouched.
            if (g2.CollisionEnabled && g2.CollisionResponseEnabled && (g2.CollisionGroup != 1))
            {
                this.animation.playSingle("Explode");
            }
            return true;
        }
        public void animationCallback(String id, float frame)
        {
            switch (id)
            {
                case "Explode":
                    {
                        // Unlike Door's callback, this one ignores frame, so the first Explode
                        // callback it receives removes the corpse.
                        this.kill();
                        return;
                    }
                    
            }
        }
    }
}
