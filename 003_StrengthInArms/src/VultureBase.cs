/*
 * A hidden base entity that holds a Vulture subentity and a handle. Moving the handle moves the
 * base to the handle point, while the vulture's position is saved and restored.
 */
using System;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class VultureBase : Entity, IEcHandles
	{
		#region Components

			private Vulture vulture;
			private Ec_Handle handle;
			private Ec_Subentities subentities;
			private Ec_Visual visual;

		#endregion

		public VultureBase(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			handle = addComponent<Ec_Handle>(new Ec_Handle(screen, prefab, this));
			subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

			String[] data = PrefabManager.getPrefab(prefab, "EXTRA");

			vulture = subentities.addSubentity<Vulture>(int.Parse(data[0]), Vector2.Zero);
			
			visual.hide();
		}

		public void handleCallback(int index, ref Vector2 point)
		{
			// Saving first keeps the vulture in place even if moving the base would carry its
			// subentities along.
			Vector2 temppos = vulture.position;
			position = point;
			vulture.position = temppos;
		}

		void IEcHandles.kill() { kill(); }
	}
}
