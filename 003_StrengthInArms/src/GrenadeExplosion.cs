/*
 * A static sensor explosion that hurts what touches it while its animation plays, then removes
 * itself. Its geometries are in Cat5 and collide only with Cat6, and each collision goes through
 * col. col hits any damagable body other than the spawning parent, pushing it away from the
 * explosion's centre. The explosion sound starts at construction, and the entity is killed when
 * the "Explosion" animation calls back.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Collisions;

    public class GrenadeExplosion : Entity_Physic, IEcAnimation
    {
        private enum Sounds
        {
            Explosion
        }

        const float DAMAGE = 0.15f;
        const float FORCE = 0.5f;

        private Ec_Animation animation;
		private Ec_Sound sound;
		private Ec_Visual visual;
        
		public GrenadeExplosion(Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
		{
            body.IsStatic = true;
            IsSensor = true;

            category = CollisionCategory.Cat5;
            collideswith = CollisionCategory.Cat6;

            foreach (Geom g in geoms)
            {
                g.OnCollision += col;
            }

            animation = addComponent(new Ec_Animation(screen, prefab, this));
		    sound = addComponent(new Ec_Sound(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));
            
            visual.syncAnimation(animation);
            sound.play((int)Sounds.Explosion);
        }
        
        /// <summary>
        /// The knockback direction runs from the explosion's position to the struck body; a body 3
        /// right and 4 down gives (0.6, 0.8). Returning true lets the contact stand, and as a
        /// sensor nothing is pushed physically.
        /// </summary>
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            // The parent passed at construction is excluded, so the spawner is not hurt by its own
            // explosion.
            if (g2.Body.UserData is IDamagable && g2.Body.UserData != parent)
            {
                (g2.Body.UserData as IDamagable).hit(DAMAGE, FORCE, Helper.safeNormalize(g2.Body.Position - position), HitEffect.Knockback);
            }

            return true;
        }
        
        /// <summary>
        /// Any callback for "Explosion" ends the entity, whatever the frame.
        /// </summary>
        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                case "Explosion":
                    kill();
                    return;
            }
        }
	}
}
