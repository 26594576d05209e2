/*
 * A foot part held at a fixed angle. attach pins it to another body with a revolute joint at
 * JOINPOS, a point given as a fraction of sprite size. detatch disposes that joint and needs
 * attach first.
 */
using Microsoft.Xna.Framework;
using RenvoLix;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace Strength_In_Arms
{
	class MCFoot : Entity_Physic
	{
		private static readonly Vector2 JOINPOS = new Vector2(0.7f, 0.2F);

		Ec_Visual visual;

		RevoluteJoint joint;
		FixedAngleJoint upright;

		public MCFoot(Screen_Physic screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			category = FarseerGames.FarseerPhysics.CollisionCategory.Cat6;
			collideswith = FarseerGames.FarseerPhysics.CollisionCategory.Cat3;

			upright = JointFactory.Instance.CreateFixedAngleJoint(screen.physics, body);

			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}

		public void attach(FarseerGames.FarseerPhysics.Dynamics.Body joinbody)
		{
			// Shifts the foot so its join point lands where its position was. That old position
			// then becomes the joint anchor.
			position -= (JOINPOS - visual.visual.origin) * size;
			joint = JointFactory.Instance.CreateRevoluteJoint(physics, joinbody, body, position + (JOINPOS - visual.visual.origin) * size);
		}

		public void detatch()
		{
			joint.Dispose();
		}
	}
}
