/*
 * A static grabbable entity in collision category 14 that collides with nothing. Its visual is
 * fluxed as soon as it is built.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class Beam : Entity_Grabbable, IEcGrabbable
	{
		#region Components

			private Ec_Grabbable grabbable;
			private Ec_Visual visual;

		#endregion

		public Beam(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			body.IsStatic = true;

			category = CollisionCategory.Cat14;
			collideswith = CollisionCategory.None;

			grabbable = addComponent<Ec_Grabbable>(new Ec_Grabbable(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
			visual.visual.flux();
		}

		#region Hacks

			/// <summary>
			/// Ignores the player position, aim and reach, and always reports the beam's own
			/// position. Every grab therefore lands on its origin.
			/// </summary>
			public override Vector2 getGrabPos(Vector2 player, Vector2 aim, float maxdist)
			{
				return position;
			}

		#endregion
	}
}
