/*
 * Marks the level goal as a static sensor that responds to no collision category. When a body
 * whose UserData is a Player touches any of its geoms, it sends the screen a "Win" message. Its
 * light and visual follow its animation component, and the IEditable members forward kill and
 * distance to the base entity.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
	class Endpoint : Entity_Physic, IEditable
	{
		Ec_Animation animation;

		Ec_Light light;

		Ec_Visual visual;

		public Endpoint(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			body.IsStatic = true;
			category = FarseerGames.FarseerPhysics.CollisionCategory.Cat4;
			collideswith = FarseerGames.FarseerPhysics.CollisionCategory.None;
			IsSensor = true;

			foreach (Geom gm in geoms)
			{
				gm.OnCollision += col;
			}

			animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, null));
			light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

			light.syncAnimation(animation);
			visual.syncAnimation(animation);
		}

		public bool col(Geom g1, Geom g2, ContactList cl)
		{

			if (g2.Body.UserData is Player)
			{
				screen.message("Win");
			}

			return true;
		}

		void IEditable.kill()
		{
			base.kill();
		}

		float IEditable.distance
		{
			get
			{
				return base.distance;
			}
		}
	}
}
