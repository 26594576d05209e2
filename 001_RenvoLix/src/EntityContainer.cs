/*
 * Owns a BufferedList of entities created from prefabs for one screen and parent, and forwards
 * enumeration and deletion to it.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public class EntityContainer : IEnumerable<Entity>
    {
        private Screen screen;
        private Entity parent;

        BufferedList<Entity> entities;

        public EntityContainer(Screen screen, Entity parent)
        {
            this.screen = screen;
            this.parent = parent;
            
            entities = new BufferedList<Entity>();
        }

        public void delete()
        {
            foreach (Entity e in entities)
            {
                e.delete();
            }
        }

        public T add<T>(int prefab, Vector2 position) where T: Entity
        {
            // A loaded entity that isn't a T gives null and isn't added.
            T entity = PrefabManager.loadEntity(screen, parent, prefab) as T;
            if (entity!=null)
            {
                entity.position = position;
                entities.add(entity);
            }
            return entity;
        }

        public T add<T>(int prefab, Ray ray) where T : Entity
        {
            T entity = PrefabManager.loadEntity(screen, parent, prefab) as T;
            if (entity != null)
            {
                // The spawn point is taken along the ray at the entity's own prefab distance.
                entity.position = ray.getPosition(entity.distance);
                entities.add(entity);
            }
            return entity;
        }

        public void remove(Entity entity)
        {
            entities.remove(entity);
        }

        public IEnumerator<Entity> GetEnumerator()
        {
            return entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return entities.GetEnumerator();
        }

        /// <summary>
        /// Returns the container's own list, not a copy, so changes through it reach the container.
        /// </summary>
        public BufferedList<Entity> save()
        {
            return entities;
        }
    }
}
