/*
 * Runs one game screen: it owns the entities, a list of visuals kept in draw order, one camera per
 * user, the playing sounds and, per user id, the controlled entity that receives input. load fills
 * it from a saved ScreenState, and toScreenState saves it back. userAdded spawns a player entity
 * and a camera, and userRemoved drops them. Each update advances entities, then cameras, then
 * sound volumes, timing each phase, and draw hands the shared visual list to every camera. The
 * query methods search live entities by point, ray or direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace RenvoLix
{
    public class Screen : IController
    {
        /// <summary>
        /// Milliseconds spent in each phase of the last update or draw.
        /// </summary>
        public double entitytime, cameratime, soundtime, drawtime;
        public String baseclass, name;
        public Vector2 bounds, mincamera, maxcamera;
        public Vector2 spawnpoint;
        public int spawnid;
        protected List<Ec_Controlled> controllers;
        protected CameraManager cameramanager;
        protected EntityContainer entities;
        protected List<Visual> visuals;
        protected BufferedList<SoundList> sounds;

        public Screen()
        {
            baseclass = "";
            name = "";
            bounds = new Vector2(1600, 900);
            mincamera = new Vector2(1200, 900);
            maxcamera = new Vector2(1600, 900);
            spawnpoint = Vector2.Zero;
            // Prefab number spawned for each user that joins.
            spawnid = 10;
            cameramanager = new CameraManager(this);
            entities = new EntityContainer(this, null);
            visuals = new List<Visual>();
            sounds = new BufferedList<SoundList>();

            this.controllers = new List<Ec_Controlled>();
        }

        /// <summary>
        /// Calls delete on each entity but leaves them in the container.
        /// </summary>
        public void delete()
        {
            foreach (Entity entity in entities)
                entity.delete();
        }


        public virtual void load(ScreenState state)
        {
            baseclass = state.baseclass;
            name = state.name;
            bounds = state.bounds;
            // Camera limits are clamped per axis to the bounds. With bounds 1000x800 and mincamera
            // 1200x900, the result is 1000x800.
            mincamera = Vector2.Min(state.mincamera, bounds);
            maxcamera = Vector2.Min(state.maxcamera, bounds);
            spawnpoint = state.spawnpoint;
            spawnid = state.spawnid;
            foreach (EntityState entitystate in state.entities)
            {
                // EntityState.id is used as the prefab number. A null result skips loading that
                // entity's state.
                Entity entity = this.addEntity<Entity>(entitystate.id, entitystate.position);
                if (entity != null)
                    entity.load(entitystate);
            }
        }

        public virtual void activate()
        {
            cameramanager.resizeCameras();
        }

        public virtual bool allowNewUser(User user) { return true; }
        public virtual void userAdded(User user)
        {
            // controllers is indexed by user id. With spawnid 0, or a spawn that can't be
            // controlled, a null keeps the slot; otherwise possess fills it.
            if (spawnid == 0)
                controllers.Add(null); //no player
            else
            {
                Entity spawned = this.addEntity<Entity>(spawnid, spawnpoint);
                // Appending, here or in possess, puts the controller at the user's id only when
                // users join in increasing id order without gaps.
                if (spawned is IEcControlled)
                    this.possess((spawned as IEcControlled).getControl(), user);
                else
                    controllers.Add(null);
            }

            // Each camera is created at the size of this screen's window area.
            Camera camera = new Camera(this, (int)this.getScreenWindowSize().X, (int)this.getScreenWindowSize().Y, cameramanager);

            cameramanager.add(user.id, camera);
        }

        public virtual void userRemoved(User user)
        {
            cameramanager.remove(user.id);

            if (controllers[user.id] != null)
                controllers[user.id].disowned();

            // RemoveAt shifts every later controller down one index, onto a lower user id.
            controllers.RemoveAt(user.id);
        }


        public T addEntity<T>(int prefab, Vector2 position) where T : Entity
        {
            return entities.add<T>(prefab, position);
        }

        public Entity addEntity(int prefab, Vector2 position)
        {
            return entities.add<Entity>(prefab, position);
        }

        public T addEntity<T>(int prefab, Ray ray) where T : Entity
        {
            return entities.add<T>(prefab, ray);
        }

        public void addSound(SoundList sound)
        {
            sounds.add(sound);
        }


        public void addVisual(Visual visual)
        {
            int i = 0;

            // Linear insertion keeps visuals ordered by CompareTo. A visual that compares equal
            // goes after the existing equal ones, so ties keep insertion order.
            for (i = 0; i < visuals.Count; i++)
                if (visual.CompareTo(visuals[i]) < 0)
                    break;

            visuals.Insert(i, visual);
        }

        public void addVisual(Visual visual, float distance)
        {
            int i = 0;

            // Same insertion, but ordered by the given distance against each visual's getDistance
            // instead of by CompareTo.
            for (i = 0; i < visuals.Count; i++)
                if (distance < visuals[i].getDistance())
                    break;

            visuals.Insert(i, visual);
        }

        public void removeVisual(Visual visual)
        {
            visuals.Remove(visual);
        }

        public virtual void windowResized()
        {
            cameramanager.resizeCameras();
        }

        public virtual void message(string flag, object arg = null)
        {
            // Only Exit is handled here. Other flags are ignored unless a subclass overrides this
            // method.
            switch (flag)
            {
                case "Exit":
                    Base.exitGame();
                    break;
            }
        }

        public List<T> getAll<T>(List<T> not) where T : class
        {
            List<T> all = new List<T>();
            // Killed entities, entities not of type T and those listed in not are left out. not
            // must be a list, not null.
            foreach (Entity entity in entities)
                if ((!entity.isKilled()) && (entity is T) && (!not.Contains(entity as T)))
                    all.Add(entity as T);

            return all;
        }

        public T getSinglePoint<T>(Vector2 point, Nullable<float> maxdist, List<T> not) where T : class
        {
            T closest = null;
            Nullable<float> dist = null;

            foreach (Entity entity in entities)
                if ((!entity.isKilled()) && (entity is T) && (entity.distance >= 1) && (entity.distance <= 2) && (!not.Contains(entity as T)))
                {
                    float distpoint = Vector2.Distance(entity.getNearestPoint(point), point);
                    // A null maxdist means no limit. The lifted comparison with null is false, so
                    // the HasValue test covers that case.
                    if ((distpoint <= maxdist) || (!maxdist.HasValue))
                    {

                        float distposition = Vector2.Distance(entity.position, point);

                        // Among entities close enough by nearest point, the winner is the one
                        // whose position is closest. Because the test is <=, a later entity wins a
                        // tie.
                        if ((distposition <= dist) || (!dist.HasValue))
                        {
                            closest = entity as T;
                            dist = distposition;
                        }
                    }
                }

            return closest;
        }

        public T getSinglePoint<T>(Ray ray, Nullable<float> maxdist, List<T> not) where T : class
        {
            T closest = null;
            Nullable<float> dist = null;

            foreach (Entity entity in entities)
                if ((!entity.isKilled()) && (entity is T) && (!not.Contains(entity as T)))
                {

                    // There is no distance filter here. Each entity is tested against the ray's
                    // point at that entity's own distance.
                    Vector2 point = ray.getPosition(entity.distance);
                    float distpoint = Vector2.Distance(entity.getNearestPoint(point), point);
                    if ((distpoint <= maxdist) || (!maxdist.HasValue))
                    {

                        float distposition = Vector2.Distance(entity.position, point);

                        if ((distposition <= dist) || (!dist.HasValue))
                        {
                            closest = entity as T;
                            dist = distposition;
                        }
                    }
                }

            return closest;
        }

        public List<T> getAllPoint<T>(Vector2 point, float maxdist, List<T> not) where T : class
        {
            List<T> all = new List<T>();

            // Same candidates and nearest-point range as getSinglePoint, but every match is
            // returned.
            foreach (Entity entity in entities)
                if ((!entity.isKilled()) && (entity is T) && (entity.distance >= 1) && (entity.distance <= 2) && (!not.Contains(entity as T)) && (Vector2.Distance(entity.getNearestPoint(point), point) <= maxdist))
                    all.Add(entity as T);

            return all;
        }

        public T getSingleDirection<T>(Vector2 point, Nullable<float> maxdist, List<T> not, float direction, float bufferang) where T : class
        {
            T closest = null;
            Nullable<float> dist = null;

            // The angle from point to entity, minus direction, is wrapped to [-π, π] and must be
            // under half of bufferang, so bufferang is the full cone width. For example, direction
            // 0 with bufferang π/2 accepts entities within 45° either side. Range uses the entity
            // position and must be strictly below maxdist.
            foreach (Entity entity in entities)
                if ((!entity.isKilled()) && (entity is T) && (entity.distance >= 1) && (entity.distance <= 2) && (!not.Contains(entity as T)) && ((Math.Abs(MathHelper.WrapAngle(Helper.vector2ToAngle(entity.position - point) - direction)) < bufferang / 2) && ((Vector2.Distance(entity.position, point) < maxdist) || (!maxdist.HasValue))))
                {
                    float distposition = Vector2.Distance(entity.position, point);

                    if ((distposition <= dist) || (!dist.HasValue))
                    {
                        closest = entity as T;
                        dist = distposition;
                    }
                }


            return closest;
        }

        public List<T> getAllDirection<T>(Vector2 point, float maxdist, List<T> not, float direction, float bufferang) where T : class
        {
            List<T> all = new List<T>();

            // Same cone test, but maxdist is inclusive and every match is returned.
            foreach (Entity entity in entities)
                if ((!entity.isKilled()) && (entity is T) && (entity.distance >= 1) && (entity.distance <= 2) && (!not.Contains(entity as T)) && ((Math.Abs(MathHelper.WrapAngle(Helper.vector2ToAngle(entity.position - point) - direction)) < bufferang / 2) && (Vector2.Distance(entity.position, point) <= maxdist)))
                    all.Add(entity as T);

            return all;
        }

        public virtual Vector2 getScreenWindowSize()
        {
            return Base.getWindowSize();
        }

        public virtual Vector2 getScreenWindowPosition()
        {
            return Vector2.Zero;
        }


        public virtual void sendInput(int index, InputState state)
        {
            // The camera at the same index supplies the viewport set on the input state before it
            // reaches the controller.
            if (controllers[index] != null)
            {
                state.setViewport(cameramanager.ElementAt(index).getViewport());
                controllers[index].sendInput(state);
            }
        }

        public virtual void update(long ms)
        {
            Stopwatch entitywatch = Stopwatch.StartNew();
            // update returning true marks the entity for removal, so it is deleted and then
            // removed from the container.
            foreach (Entity entity in entities)
                if (entity.update(ms))
                {
                    entity.delete();
                    entities.remove(entity);
                }
            entitytime = entitywatch.Elapsed.TotalMilliseconds;

            Stopwatch camerawatch = Stopwatch.StartNew();
            cameramanager.update(ms);
            cameratime = camerawatch.Elapsed.TotalMilliseconds;

            Stopwatch soundwatch = Stopwatch.StartNew();
            foreach (SoundList sound in sounds)
            {
                // Volume falls off with the normalized distance to the nearest camera: 1 or less
                // plays at full volume, 1.5 at half, and 2 or more is silent. A true result from
                // updateVolume removes the sound.
                float volume = MathHelper.Clamp(2 - cameramanager.getNearestCameraNormalizedDistance(sound.position), 0, 1);
                if (sound.updateVolume(volume))
                    sounds.remove(sound);
            }
            soundtime = soundwatch.Elapsed.TotalMilliseconds;
        }

        public virtual void draw(SpriteBatch s)
        {
            Stopwatch drawwatch = Stopwatch.StartNew();
            // Cameras can be null after removePuppet, so those are skipped.
            foreach (Camera camera in cameramanager)
                if (camera != null)
                    camera.draw(s, visuals);
            drawtime = drawwatch.Elapsed.TotalMilliseconds;
        }

        public virtual void drawSelf(SpriteBatch s)
        {
            // A single Begin/End pair in immediate mode wraps every camera's drawSelf.
            s.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

            foreach (Camera camera in cameramanager)
                if (camera != null)
                    camera.drawSelf(s);

            s.End();
        }

        public virtual ScreenState toScreenState()
        {
            return new ScreenState(this, entities.save());
        }

        public virtual void possess(Ec_Controlled puppet, User user)
        {

            // If the user already has a slot, it is replaced after the old controller is told it
            // is disowned. Otherwise the puppet is appended.
            if (controllers.Count > user.id)
            {

                if (controllers[user.id] != null)
                    controllers[user.id].disowned();

                controllers[user.id] = puppet;
            }
            else
                controllers.Add(puppet);

            puppet.owned(user, this);
        }

        public virtual void removePuppet(Ec_Controlled puppet)
        {
            // The puppet's slot is cleared but kept, and null is passed as the camera for that
            // index.
            int index = controllers.IndexOf(puppet);
            controllers[index] = null;
            cameramanager.add(index, null);
        }

        public Ec_Controlled getController(int index)
        {
            // Out-of-range indexes and empty slots both return null.
            if ((index < controllers.Count) && (controllers[index] != null))
            {

                return controllers[index];

            }
            else
                return null;
        }

    }
}
