/*
 * A static physics body in no collision category that collides with nothing.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

using RenvoLix;

namespace Strength_In_Arms
{
	class SlingshotBase : Entity_Physic
	{
		public SlingshotBase(Screen_Physic screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			body.IsStatic = true;

			category = CollisionCategory.None;
			collideswith = CollisionCategory.None;
		}
	}
}
