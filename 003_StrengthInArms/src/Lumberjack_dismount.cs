using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

using Microsoft.Xna.Framework;

using RenvoLix;


namespace Strength_In_Arms
{
    /// <summary>
    /// Explodable dismounted Lumberjack
    /// </summary>
    class Lumberjack_dismount : Entity_Physic, IEcAnimation
    {
        /// <summary>
        /// Locks the body's angle so collisions can't tip it over.
        /// </summary>
        private FixedAngleJoint upright;                //Prevent the Lumberjack from rotating over

        private Ec_Animation animation;
        private Ec_Light light;
        private Ec_Visual visual;

        /// <summary>
        /// Create the Lumberjack_dismount
        /// </summary>
        /// <param name="screen">ScreenPhysic_Game the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public Lumberjack_dismount(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // Cat6 is the category the bounce-bomb explosion collides with.
            category = CollisionCategory.Cat6;
            // It only collides with Cat3.
            collideswith = CollisionCategory.Cat3;
            foreach (Geom g in geoms)
            {
                // Every geom reports collisions, so any contact can trigger the explosion.
                g.OnCollision += col;
            }

            animation = addComponent(new Ec_Animation(screen, prefab, this));
            light = addComponent(new Ec_Light(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            // The light and the visual follow the same animation.
            light.syncAnimation(animation);
            visual.syncAnimation(animation);

            upright = FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedAngleJoint(screen.physics, body);

            // It starts in the "LOff" state until a collision triggers the explosion.
            animation.play("LOff", "");
        }


        /// <summary>
        /// Explode
        /// </summary>
        /// <param name="g1">The geom for the Lumberjack_dismount</param>
        /// <param name="g2">The geom for the object being collided with</param>
        /// <param name="cl">List of collision information</param>
        /// <returns>true</returns>
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            // Contacts are ignored when they come from geoms with collision or response disabled,
            // or from collision group 1.
            if (g2.CollisionEnabled && g2.CollisionResponseEnabled && g2.CollisionGroup != 1)
            {
                animation.playSingle("LExplode");
            }

            // Returning true lets the physics response go ahead.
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
                // The entity removes itself only once the explosion animation has finished.
                case "LExplode":
                    kill();
                    break;
            }
        }
    }
}
