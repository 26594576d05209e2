/*
 * A door that leads to a world. It holds a ScreenState_World, shows that world's name on its label
 * and plays the Locked animation when isLocked says so. Using the door sends "Load World" with the
 * world as the argument. Only the world's level name is saved, and load reloads the world's state
 * from LevelManager by that name.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace Strength_In_Arms
{
    public class Door_World : Door
    {
        private ScreenState_World world;
        public Door_World(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
        }
        public void init(ScreenState_World world)
        {
            this.world = world;
            // A null world leaves the label and animation as the base constructor set them.
            if (this.world != null)
            {
                this.label.setText(this.world.name);
                if (this.isLocked())
                {
                    this.animation.play("Locked", null, true);
                }
            }
        }
        public override void load(EntityState state)
        {
            base.load(state);
            // message is reused as the world's level name. If it is null or empty, no world is
            // loaded and activate passes null as the world.
            this.message = state.extra[0] as String;
            if (this.message != null && !this.message.Equals(""))
            {
                this.world = LevelManager.loadLevelState(this.message) as ScreenState_World;
                if (this.world != null)
                {
                    this.label.setText(this.world.name);
                    if (this.isLocked())
                    {
                        this.animation.play("Locked", null, true);
                    }
                }
            }
        }
        public override void activate()
        {
            screen.message("Load World",this.world);
        }

        public override EntityState save()
        {
            // Only the name goes into the saved state; the world itself is read again on load.
            return new EntityState(this.id, this.position, this.message);
        }
    }
}
