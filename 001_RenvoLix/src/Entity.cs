/*
 * Base game object whose size, distance, position, rotation and direction are mirrored to its
 * components: every setter pushes the new value to all components before storing it. The
 * constructor reads the prefab's BASE record. Update runs the components each tick and returns the
 * kill flag. Save and load carry the position through an EntityState.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public class Entity
    {
        public Screen screen;
        protected Entity parent;
        private List<Ec> components;
        
        public int id;
        private Vector2 _size;
        private float _distance;
        private Vector2 _position;
        private float _rotation;
        private Direction _direction;
        public const float DISTANCESTEP = .0001f;
        
        public virtual Vector2 size 
        { 
            get
            { 
                return _size;
            } 
            
            set
            {
                // Components are told first, so during setSize the getter still returns the old
                // size.
                foreach (Ec e in components)
                {
                    e.setSize(value);
                }
                _size = value;
            }
        }

        public float distance
        {
            get
            {
                return _distance;
            }

            set
            {
                foreach(Ec e in components)
                {
                    e.setDistance(value);
                }
                _distance = value;
            }
        }

        public virtual Vector2 position 
        { 
            get
            { 
                return _position;
            } 
            
            set
            {
                foreach (Ec e in components)
                {
                    e.setPosition(value);
                }
                _position = value;
            }
        }

        public virtual float rotation 
        { 
            get
            { 
                return _rotation;
            } 
            
            set
            {
                foreach (Ec e in components)
                {
                    e.setRotation(value);
                }
                _rotation = value;
            }
        }

        public Direction direction
        {
            get
            {
                return _direction;
            }

            set
            {
                foreach (Ec e in components)
                {
                    e.setDirection(value);
                }
                _direction= value;
            }
        }

        private Boolean end = false;

        /// <summary>
        /// In the BASE record, field 0 is the id, field 2 the size as "x,y" and field 3 the
        /// distance; the backing fields are set directly, so no component is notified.
        /// </summary>
        public Entity(Screen screen, Entity parent, int prefab)
        {
            this.screen= screen;
            this.parent = parent;
            components = new List<Ec>();

            string[] entity = PrefabManager.getPrefab(prefab, "BASE");
            id = int.Parse(entity[0]);
            _size = Helper.parseV2(entity[2]);
            _distance = float.Parse(entity[3], CultureInfo.InvariantCulture);
        }

        public virtual void delete()
        {
            foreach (Ec e in components)
            {
                e.delete();
            }
        }

        public Boolean isKilled()
        {
            return end;
        }

        public void kill()
        {
            end = true;
        }

        /// <summary>
        /// Goes through the position setter, so components receive the restored position.
        /// </summary>
        public virtual void load(EntityState state)
        {
            position = state.position;
        }

        /// <summary>
        /// Moves the entity without notifying components, unlike the position setter.
        /// </summary>
        protected void reposition(Vector2 point)
        {
            _position = point;
        }

        /// <summary>
        /// A second component of an already present type only logs a console message and is still
        /// added, so both receive later updates and property changes.
        /// </summary>
        public T addComponent<T>(T t) where T:Ec
        {
            foreach (Ec e in components)
            {
                if (e is T)
                {
                    Console.WriteLine("Collision of type " + t + " found in " + GetType());
                }
            }
            components.Add(t);
            return t;
        }

        /// <summary>
        /// Clamps the point to the axis-aligned box of the entity's size centred on its position,
        /// ignoring rotation; e.g. position (0,0), size (4,2) and point (5,-3) give (2,-1).
        /// </summary>
        public virtual Vector2 getNearestPoint(Vector2 point)
        {
            Vector2 pp=position;
            if (point.X < position.X)
            {
                pp.X = Math.Max(point.X, position.X - (size.X / 2));
            }
            else
            {
                pp.X = Math.Min(point.X, position.X + (size.X / 2));
            }
            if (point.Y < position.Y)
            {
                pp.Y = Math.Max(point.Y, position.Y - (size.Y / 2));
            }
            else
            {
                pp.Y = Math.Min(point.Y, position.Y + (size.Y / 2));
            }
            return pp;
        }

        /// <summary>
        /// Components still update after kill; the returned flag tells the caller the entity has
        /// ended.
        /// </summary>
        public virtual Boolean update(long ms)
        {
            foreach (Ec e in components)
            {
                e.update(ms);
            }
            return end;
        }

        public virtual EntityState save()
        {
            return new EntityState(id, position);
        }
    }
}
