/*
 * A Link entity whose visual is driven by an animation: the constructor adds an Ec_Animation
 * component built from the same prefab and syncs the visual to it.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;
using System.Xml.Serialization;
using RenvoLix;

namespace Strength_In_Arms
{
    public class ArmBeam: Link
    {
        Ec_Animation animation;

        public ArmBeam(ScreenPhysic_Game screen, Entity parent, int prefab): base(screen, parent, prefab)
        {
            this.animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, null));
            // The sync needs the animation component to exist, so it follows addComponent.
            this.visual.syncAnimation(animation);
        }
    }
}
