/*
 * Holds an entity's child entities and keeps them attached to it. The change hooks apply the
 * parent's change as an offset from the parent's current values, so children move, turn, rescale
 * and change depth together with it. update runs each child and deletes and removes those whose
 * update returns true.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace RenvoLix {
    public class Ec_Subentities : Ec, IEnumerable<Entity> {
        EntityContainer subentities;
        Entity parent;

        public Ec_Subentities(Screen screen, int prefab, Entity parent) : base(screen) {
            this.parent = parent;
            subentities = new EntityContainer(screen, parent);
        }

        /// <summary>
        /// Deletes self removes subentities.
        /// </summary>
        public override void delete() {
            subentities.delete();
        }

        public T addSubentity<T>(int prefab, Vector2 position) where T : Entity {
            return subentities.add<T>(prefab, position);
        }

        public override void setDirection(Direction direction) {
            foreach (Entity ent in subentities) {
                ent.direction = direction;
            }
        }

        public override void setDistance(float distance) {
            foreach (Entity ent in subentities) {
                // Each child keeps its depth offset. For example, a parent going from 1 to 2 moves
                // a child at 1.5 to 2.5.
                ent.distance += distance - parent.distance;
            }
        }

        public override void setPosition(Vector2 position) {
            foreach (Entity ent in subentities) {
                ent.position += position - parent.position;
            }
        }

        public override void setRotation(float rotation) {
            foreach (Entity ent in subentities) {
                // The child's offset is rotated about the parent's position by the change in
                // rotation, and the child itself turns by the same amount.
                ent.position = parent.position + Helper.rotate(ent.position - parent.position, rotation - parent.rotation);
                ent.rotation += rotation - parent.rotation;
            }
        }

        public override void setSize(Vector2 size) {
            foreach (Entity ent in subentities) {
                // Size and offset are scaled per axis by the size ratio. For example, a parent
                // going from (10,10) to (20,10) turns a child offset of (4,2) into (8,2).
                ent.size *= size / parent.size;
                ent.position = parent.position + (ent.position - parent.position) * (size / parent.size);
            }
        }

        /// <summary>
        /// Updates the subentities of this component.
        /// </summary>
        /// <param name="ms">Time since last update</param>
        public override void update(long ms) {
            foreach (Entity e in subentities) {
                // A true result from update means the child is finished.
                if (e.update(ms)) {
                    e.delete();
                    subentities.remove(e);
                }
            }
        }

        #region IEnumerable
        public IEnumerator<Entity> GetEnumerator() {
            return subentities.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return subentities.GetEnumerator();
        }
        #endregion
    }
}
