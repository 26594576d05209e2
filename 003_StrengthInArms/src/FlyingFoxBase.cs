/*
 * Static physics entity with no collision categories that only shows its prefab sprite, fixed in
 * place and colliding with nothing.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
    class FlyingFoxBase : Entity_Physic
    {
        Ec_Visual visual;

        public FlyingFoxBase(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            body.IsStatic = true;
            category = CollisionCategory.None;
            collideswith = CollisionCategory.None;

            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
        }
    }
}
