/*
 * Static, grid-snapped platform geometry that cleans up contact normals for whatever touches it.
 * Position writes are rounded to a 50-unit grid before reaching the base. Its collision handler
 * rewrites each non-axis-aligned contact normal to the axis it most nearly follows, so bodies
 * resting on or pushing against the platform see flat, straight normals. It belongs to category 3
 * and lists no categories of its own; contacts arise from other entities that collide with
 * category 3.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenvoLix;
using Pheremone_Engine;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics;

namespace Strength_In_Arms
{
    class LegacyPlatform : Entity_Physic, IEditable
    {
        const float SNAPGRIDX = 50;
        const float SNAPGRIDY = 50;

        Ec_Visual visual;

        public override Vector2 position
        {
            set
            {
                // Math.Round uses round-half-to-even by default: X = 74 gives 50, 76 gives 100, 75
                // (1.5) gives 100 and 125 (2.5) also gives 100.
                value.X = (float)Math.Round(value.X / SNAPGRIDX) * SNAPGRIDX;
                value.Y = (float)Math.Round(value.Y / SNAPGRIDY) * SNAPGRIDY;
                base.position = value;
            }
        }

        public LegacyPlatform(Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            body.IsStatic = true;

            category = CollisionCategory.Cat3;
            collideswith = CollisionCategory.None;

            foreach (Geom g in geoms)
            {
                g.FrictionCoefficient = 0.5f;
                g.OnCollision += new CollisionEventHandler(col);
            }

            visual = addComponent(new Ec_Visual(screen, prefab, this));
        }

        /// <summary>
        /// Called for each contact set; every contact that is neither straight up from this
        /// platform's side nor purely horizontal gets a normal snapped to its dominant axis.
        /// </summary>
        public bool col(Geom g1, Geom g2, ContactList cl)
        {
            List<Contact> removelist = new List<Contact>();
            for (int i = 0; i < cl.Count; i++)
            {
                // Same orientation test as in Squirrel.col: decides whether the contact normal
                // must be read with the opposite sign.
                bool swapped = g1.Id >= cl[i].ContactId.Geom1Index && g1.Id >= cl[i].ContactId.Geom2Index;
                if (cl[i].Normal.Y != -1*Helper.boolToPosNeg(swapped) && Math.Abs(cl[i].Normal.X) != 1)
                {
                    Vector2 normal = cl[i].Normal;
                    // A normal of (0.8, −0.6) becomes (1, 0) and (0.3, 0.95) becomes (0, 1); on an
                    // exact tie the vertical axis wins.
                    if (Math.Abs(normal.X) > Math.Abs(normal.Y))
                    {
                        normal.X = Math.Sign(normal.X);
                        normal.Y = 0;
                    }
                    else
                    {
                        normal.X = 0;
                        normal.Y = Math.Sign(normal.Y);
                    }
                    cl[i] = new Contact(cl[i].Position, normal, cl[i].Separation, cl[i].ContactId);
                }
            }

            foreach (Contact c in removelist)
                cl.Remove(c);

            // Always true, so the adjusted contacts are still resolved.
            return true;
        }


        #region IEditable members

        void IEditable.kill()
        {
            base.kill();
        }

        float IEditable.distance
        {
            get { return base.distance; }
        }
        #endregion
    }
}
