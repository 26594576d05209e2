using System.Collections.Generic;

using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    /// <summary>
    /// EditorTool for selecting objects to move or delete
    /// </summary>
    public class EditorTool_Grab : EditorTool
    {
        /// <summary>
        /// The maximum distance along the ray at which an object can be picked.
        /// </summary>
        private const float SELECTEDDIST = 100;

        /// <summary>
        /// This is null when nothing is held. The "Open" and "Closed" animations track this state.
        /// </summary>
        private IEditable selected;

        private Ec_Animation animation;
        private Ec_Visual visual;

        /// <summary>
        /// Create the EditorTool_Grab
        /// </summary>
        /// <param name="screen">The ScreenPhysic_Game an Entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public EditorTool_Grab(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            animation = addComponent(new Ec_Animation(screen, prefab, null));
            visual = addComponent(new Ec_Visual(screen, prefab, this));

            visual.syncAnimation(animation);
        }

        /// <summary>
        /// Deletes the Entity
        /// </summary>
        public override void delete()
        {
            // Any held object is released before the tool goes away.
            drop();
            base.delete();
        }

        /// <summary>
        /// Drops the selected Entity
        /// </summary>
        private void drop()
        {
            selected = null;
            animation.play("Open");
        }


        /// <summary>
        /// Gets the primarily affected Entity
        /// </summary>
        /// <returns>The primarily target picked up by the EditorTool</returns>
        public override Entity getTargetEntity()
        {
            return selected as Entity;
        }

        /// <summary>
        /// Handles Primary Button inputs
        /// </summary>
        /// <param name="state">State of the button</param>
        public override void primary(Input_Digital_State state)
        {
            if (state == Input_Digital_State.press)
            {
                if (selected == null)    //grab
                {
                    // A miss leaves this null and the claw open. The next press then tries to grab
                    // again rather than drop.
                    selected = screen.getSinglePoint<IEditable>(ray, SELECTEDDIST, new List<IEditable>());
                    if (selected != null)
                        animation.play("Closed");
                }
                else //drop
                {
                    drop();
                }
            }
        }

        /// <summary>
        /// Handles Secondary Button inputs
        /// </summary>
        /// <param name="state">State of the button</param>
        public override void secondary(Input_Digital_State state)
        {
            
            if (state == Input_Digital_State.press)
            {
                if (selected != null)
                {
                    // Secondary input deletes only what is currently held. With nothing held, it
                    // does nothing.
                    selected.kill();
                    selected = null;
                    animation.play("Open", "Delete");
                }
            }
        }

        /// <summary>
        /// Updates the EditorTool
        /// </summary>
        /// <param name="ms">Time since last update in milliseconds</param>
        /// <returns>true if the Entity is still valid</returns>
        public override bool update(long ms)
        {
            if (selected != null)
            {
                // The held object follows the ray at the distance it reports.
                selected.position = ray.getPosition(selected.distance);
                // Physics bodies have force, torque and velocity cleared every frame. This stops
                // them drifting or falling while held.
                if (selected is Entity_Physic)
                {
                    (selected as Entity_Physic).body.ClearForce();
                    (selected as Entity_Physic).body.ClearTorque();
                    (selected as Entity_Physic).body.LinearVelocity = Vector2.Zero;
                }
            }

            return base.update(ms);
        }
    }
}
