/*
 * A grab target for the player, assigned to Cat14 and colliding with nothing. It always offers its
 * own position as the grab point, whatever the player position, aim or reach. The public
 * returntotop flag is cleared on every grab, and nothing in this class sets it to true.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
    class FlyingFoxHandle : Entity_Grabbable, IEcGrabbable
    {

        private Ec_Animation animation;
        private Ec_Grabbable grabbable;
        private Ec_Visual visual;
        public bool returntotop;
        public FlyingFoxHandle(ScreenPhysic_Game screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            this.category = CollisionCategory.Cat14;
            this.collideswith = CollisionCategory.None;
            this.animation = addComponent(new Ec_Animation(screen, prefab, null));
            this.grabbable = addComponent(new Ec_Grabbable(screen, prefab, this));
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
            this.visual.syncAnimation(this.animation);
            visual.visual.flux();
        }
        public override Vector2 getGrabPos(Vector2 player, Vector2 aim, float maxdist)
        {
            // Returns the fixed position without checking maxdist, so reach limits are left to the
            // caller.
            return position;
        }

        public override bool grab(Entity grabber)
        {
            // The flag is cleared before the base grab runs, even if that grab then fails.
            returntotop = false;
            return base.grab(grabber);
        }


    }
}
