/*
 * A static platform in collision category 3 that snaps its position to a 50-unit grid. Each
 * geometry gets friction 0.5 and the col handler. col replaces slanted contact normals with the
 * nearest axis direction, so bodies meet a flat top or side.
 */
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using RenvoLix;

namespace Strength_In_Arms
{
	class Platform : Entity_Physic, IEditable
	{
		private const float SNAPGRIDX = 50;
		private const float SNAPGRIDY = 50;

		#region Components

			private Ec_Visual visual;

		#endregion

		public override Vector2 position
		{
			set
			{
				// Math.Round rounds halves to even: 74 becomes 50 and 75 becomes 100, but 125
				// becomes 100.
				value.X = (float)(Math.Round(value.X / SNAPGRIDX) * SNAPGRIDX);
				value.Y = (float)(Math.Round(value.Y / SNAPGRIDY) * SNAPGRIDY);
				base.position = value;
			}
		}

		public Platform(Screen_Physic screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			body.IsStatic = true;

			category = CollisionCategory.Cat3;
			collideswith = CollisionCategory.None;

			foreach (Geom plate in geoms)
			{
				plate.FrictionCoefficient = 0.5f;
				plate.OnCollision += new CollisionEventHandler(col);
			}

			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}

		public bool col(Geom g1, Geom g2, ContactList cl)
		{
			List<Contact> removelist = new List<Contact>();

			for(int i = 0; i < cl.Count; i++)
			{
				// adjust is true when g1's id is at least both geometry indices stored in the
				// contact; it picks which vertical normal value is left alone.
				bool adjust = g1.Id >= cl[i].ContactId.Geom1Index && g1.Id >= cl[i].ContactId.Geom2Index; //Blame whoever thought this was a good idea...

				// Contacts already at that vertical value, or exactly horizontal, are kept
				// unchanged.
				if (cl[i].Normal.Y != -1 * Helper.boolToPosNeg(adjust) && Math.Abs(cl[i].Normal.X) != 1)
				{
					Vector2 newnormal = cl[i].Normal;

					// The larger component wins: (0.8, -0.6) becomes (1, 0) and (0.3, -0.95)
					// becomes (0, -1). On a tie the vertical branch is taken.
					if (Math.Abs(newnormal.X) > Math.Abs(newnormal.Y))
					{
						newnormal.X = Math.Sign(newnormal.X);
						newnormal.Y = 0;

						cl[i] = new Contact(cl[i].Position, newnormal, cl[i].Separation, cl[i].ContactId);
					}
					else
					{
						newnormal.X = 0;
						newnormal.Y = Math.Sign(newnormal.Y);

						cl[i] = new Contact(cl[i].Position, newnormal, cl[i].Separation, cl[i].ContactId);
					}
				}
			}

			foreach (Contact c in removelist)
				cl.Remove(c);

			// Returning true lets the collision go ahead with the adjusted contacts.
			return true;
		}

		void IEditable.kill() { kill(); }

		float IEditable.distance { get { return distance; } }
	}
}
