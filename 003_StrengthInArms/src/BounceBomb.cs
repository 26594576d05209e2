/*
 * A static physics bomb that, on any collision reported by one of its geometries, spawns an
 * explosion entity at its own position and then kills itself. The explosion's prefab id is read
 * once, at construction, from the first EXTRA entry of the bomb's own prefab.
 */
using System;
using Microsoft.Xna.Framework;
using RenvoLix;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms {
    public class BounceBomb : Entity_Physic {
        private const float DAMAGE = 0.2f;
        private int idexplosion;
        private Ec_Visual visual;
        public BounceBomb(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab) {
            body.IsStatic = true;
            category = CollisionCategory.Cat4;
            collideswith = CollisionCategory.None;
            foreach (Geom c in geoms) {
                c.OnCollision += new CollisionEventHandler(col);
            }
            visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
            String[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            // This throws if EXTRA is empty or its first entry is not an integer.
            this.idexplosion = Int32.Parse(extra[0]);
        }

        private void explode() {
            screen.addEntity<BounceBombExplosion>(idexplosion, position);
        }
        public bool col(Geom g1, Geom g2, ContactList cl) {
            explode();
            kill();
            return true;
        }


    }
}
