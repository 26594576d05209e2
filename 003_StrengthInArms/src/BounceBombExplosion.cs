using RenvoLix;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// Visual explosion for the bounce bomb
    /// </summary>
    public class BounceBombExplosion : Entity_Physic, IEcAnimation
    {
        /// <summary>
        /// Damage dealt by each hit. It is applied on every collision callback for as long as the
        /// explosion exists.
        /// </summary>
        private const float DAMAGE = 0.15f;
        private const float FORCE = 0.8f;

        private Ec_Animation animation;
        private Ec_Visual visual;

        /// <summary>
        /// Create the BounceBombExplosion
        /// </summary>
        /// <param name="screen">Screen the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Prefab of the entity</param>
        public BounceBombExplosion(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // A static sensor: it detects overlaps without pushing anything.
            body.IsStatic = true;
            IsSensor = true;
            category = CollisionCategory.Cat5;
            // It collides only with Cat6, the category Lumberjack_dismount uses.
            collideswith = CollisionCategory.Cat6;
            foreach (Geom g in geoms)
            {
                g.OnCollision += col;
            }
            animation = addComponent(new Ec_Animation(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            visual.syncAnimation(animation);
        }

        /// <summary>
        /// Handles Collisions
        /// </summary>
        /// <param name="g1">The Geom for this Entity</param>
        /// <param name="g2">The Geom of the other Entity</param>
        /// <param name="cl">List of collision information for this collision</param>
        /// <returns>true</returns>
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            // Anything damageable is hit except the entity that created the explosion.
            if (g2.Body.UserData is IDamagable && g2.Body.UserData != parent)
            {
                (g2.Body.UserData as IDamagable).hit(DAMAGE, FORCE, Helper.safeNormalize(g2.Body.Position - position), HitEffect.Knockback);
            }

            return true;
        }

        /// <summary>
        /// Calledback by animation after playing
        /// </summary>
        /// <param name="id">Animation played</param>
        public void animationCallback(string id, float frame)
        {
            switch (id)
            {
                // The entity is removed once the explosion animation ends.
                case "Explosion":
                    kill();
                    break;
            }
        }
    }
}
