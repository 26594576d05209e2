/*
 * An entity with only a light and a visual component built from the same prefab, and no behaviour
 * of its own.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
    class GraphicLight : Entity
    {
        private Ec_Light light;
        private Ec_Visual visual;
        public GraphicLight(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            // Neither component is synced to an animation, so both keep whatever the prefab
            // defines.
            this.light = addComponent(new Ec_Light(screen, prefab, this));
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
        }
    }
}
