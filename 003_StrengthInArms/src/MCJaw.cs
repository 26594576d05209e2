/*
 * A jaw part whose join point and open angle come from the prefab's EXTRA data: a vector at index
 * 0 and an invariant-culture float at index 1. attach pins it to a body with a revolute joint plus
 * an angle joint. open and close set that joint's target to the open angle or 0. detatch disposes
 * both joints, and open, close and detatch all need attach first.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using RenvoLix;
using FarseerGames.FarseerPhysics.Factories;
using System.Globalization;

namespace Strength_In_Arms
{
	class MCJaw : Entity_Physic
	{
		Ec_Visual visual;

		float openangle, closeangle;

		public Vector2 join;

		RevoluteJoint joint;
		AngleJoint angle;

		public MCJaw(Screen_Physic screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			category = FarseerGames.FarseerPhysics.CollisionCategory.Cat6;
			collideswith = FarseerGames.FarseerPhysics.CollisionCategory.Cat3;

			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

			string[] data = PrefabManager.getPrefab(prefab, "EXTRA");
			join = Helper.parseV2(data[0]);

			closeangle = 0;
			openangle = float.Parse(data[1], CultureInfo.InvariantCulture);
		}

		public void attach(FarseerGames.FarseerPhysics.Dynamics.Body joinbody)
		{
			// The jaw moves so its join point sits at its previous position, which becomes the
			// revolute anchor.
			position -= (join - visual.visual.origin) * size;
			joint = JointFactory.Instance.CreateRevoluteJoint(physics, joinbody, body, position + (join - visual.visual.origin) * size);
			angle = JointFactory.Instance.CreateAngleJoint(physics, joinbody, body);
		}

		public void detatch()
		{
			joint.Dispose();
			angle.Dispose();
		}

		public void open()
		{
			angle.TargetAngle = openangle;
		}

		public void close()
		{
			angle.TargetAngle = closeangle;
		}
	}
}
