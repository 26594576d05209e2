/*
 * A grabbable car in collision category 14 that collides with nothing. attach hangs it from
 * another body with a revolute joint.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class FerrisWheelCarridge : Entity_Grabbable, IEcGrabbable
	{
		/// <summary>
		/// The hinge point as a fraction of the car's size: half the width and a fifth of the
		/// height.
		/// </summary>
		private static readonly Vector2 JOINPOS = new Vector2(0.5f, 0.2f);

		private RevoluteJoint joint;

		private Ec_Grabbable grabbable;
		private Ec_Visual visual;

		public FerrisWheelCarridge(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			category = CollisionCategory.Cat14;
			collideswith = CollisionCategory.None;

			grabbable = addComponent<Ec_Grabbable>(new Ec_Grabbable(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
			visual.visual.flux();
		}

		public void attach(Body joinbody)
		{
			// Shifts the car by the hinge's offset from the visual origin, then puts the joint at
			// the shifted position plus that same offset, which is the car's old position. With
			// origin (0.5, 0.5) and size (100, 50) the offset is (0, -15), so the car moves 15
			// along Y and the joint stays where the car was.
			position -= (JOINPOS - visual.visual.origin) * size;
			joint = JointFactory.Instance.CreateRevoluteJoint(physics, joinbody, body, position + ((JOINPOS - visual.visual.origin) * size));
		}

		public override EntityState save()
		{
			return null;
		}
	}
}
