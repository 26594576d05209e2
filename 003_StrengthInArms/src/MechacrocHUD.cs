/*
 * A HUD group built from three EXTRA prefab ids: one entity at the centre, a Meter 40 units left
 * and another entity 40 units right. setHealth forwards its value to the meter, which then eases
 * toward it.
 */
using System;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	class MechacrocHUD : Entity_HUD
	{
		private static readonly Vector2 FACEPOS = new Vector2(40, 0);
		private static readonly Vector2 HEALTHPOS = new Vector2(-40, 0);

		private Meter health;

		#region Components

			private Ec_Subentities subentities;

		#endregion

		public MechacrocHUD(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));

			String[] data = PrefabManager.getPrefab(prefab, "EXTRA");

			subentities.addSubentity<Entity>(int.Parse(data[0]), Vector2.Zero);
			health = subentities.addSubentity<Meter>(int.Parse(data[1]), HEALTHPOS);
			subentities.addSubentity<Entity>(int.Parse(data[2]), FACEPOS);
		}

		public void setHealth(float health)
		{
			this.health.setValue(health);
		}
	}
}
