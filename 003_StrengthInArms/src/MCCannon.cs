/*
 * A cannon part joined to another body, firing rockets whose prefab id is read from the EXTRA
 * segment. attach pins it with a revolute joint plus an angle joint. fire spawns a rocket at a
 * muzzle point that turns with the cannon.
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
    public class MCCannon : Entity_Physic
    {
        /// <summary>
        /// Both points are fractions of the sprite size, measured from the visual origin.
        /// </summary>
        private static readonly Vector2 JOINPOS = new Vector2(.56f, .59f);
        private static readonly Vector2 ROCKETPOS = new Vector2(.05f, .4f);

        private AngleJoint ajoint;
        private int idrocket;
        private RevoluteJoint joint;
        private Ec_Visual visual;

        public MCCannon(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.category = CollisionCategory.Cat6;
            this.collideswith = CollisionCategory.None;
            this.visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
            string[] segment_extra = PrefabManager.getPrefab(prefab, "EXTRA");
            this.idrocket = int.Parse(segment_extra[0]);
        }

        public void attach(Body joinbody)
        {
            //convert position to be mc's position
            position -= (JOINPOS - this.visual.visual.origin) * this.size;
            // Position is shifted so that the joint point lands on the given position. For
            // example, with origin (0.5, 0.5) and size (100, 100), the offset is (6, 9), so the
            // cannon moves by (-6, -9) and the joint sits at the original spot.
            joint = JointFactory.Instance.CreateRevoluteJoint(physics, joinbody, body, position + (JOINPOS - this.visual.visual.origin) * this.size);
            // The angle joint holds the relative rotation, so the cannon does not swing freely
            // about the pivot.
            ajoint = JointFactory.Instance.CreateAngleJoint(physics, joinbody, body);
        }

        public void fire()
        {
            // The muzzle offset is rotated by the current rotation, so rockets leave from the
            // barrel end at any angle.
            screen.addEntity<MCRocket>(idrocket, position + Helper.rotate((ROCKETPOS - this.visual.visual.origin) * this.size, this.rotation));
        }
    }
}
