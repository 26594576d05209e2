/*
 * A static sensor entity that can be grabbed but takes no collisions, with a text label placed
 * above it. When grabbed, it sends an "Armoury" message to its screen and then runs the usual grab
 * handling.
 */
using System;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	class Armoury : Entity_Grabbable, IEcGrabbable
	{
		#region Components

			private Ec_Grabbable grabbable;
			private Ec_Subentities subentities;
			private Ec_Visual visual;

		#endregion

		protected SIATextBox label;

		public Armoury(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			body.IsStatic = true;

			category = CollisionCategory.None;
			collideswith = CollisionCategory.None;

			IsSensor = true; //Make this chunk of entity a trigger.

			grabbable = addComponent<Ec_Grabbable>(new Ec_Grabbable(screen, prefab, this));
			subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

			String[] data = PrefabManager.getPrefab(prefab, "EXTRA");
			// The first EXTRA field is the label's prefab id. The offset is minus the entity's
			// height on Y, so the label sits one body-height off the origin.
			label = subentities.addSubentity<SIATextBox>(int.Parse(data[0]), -new Vector2(0, size.Y));

			label.setText("Armoury");

			visual.visual.flux();
		}

		public override bool grab(Entity grabber)
		{
			// The message goes out before base.grab, so the screen is told whatever the base grab
			// returns.
			screen.message("Armoury", null);

			return base.grab(grabber);
		}
	}
}
