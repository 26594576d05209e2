/*
 * A single leaf that waits hidden and inert until blow launches it, then slows under a constant
 * wind drag and removes itself when its timer fires. It ignores gravity and collides with nothing,
 * so only its own velocity moves it. blow stores the launch velocity, and update subtracts a share
 * of that velocity every tick.
 */
using System;

namespace Strength_In_Arms
{
    using RenvoLix;
    using Microsoft.Xna.Framework;
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Factories;
    using FarseerGames.FarseerPhysics.Dynamics;
    using FarseerGames.FarseerPhysics.Collisions;
    using FarseerGames.FarseerPhysics.Dynamics.Joints;

    public class LeafPileLeaf : Entity_Physic, IEcTimer
    {
        private const float WINDRESISTANCE = 1000;
        private const float LEAFANGVARIANCE = 0.5f;

        private Vector2 initialvelocity;

        private Ec_Timer timer;
        private Ec_Visual visual;

        private enum Timers
        {
            Destroy
        }

        public LeafPileLeaf(Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            body.IgnoreGravity = true;
            IsSensor = true;

            category = CollisionCategory.None;
            collideswith = CollisionCategory.None;

            timer = addComponent(new Ec_Timer(screen, prefab, this));
            visual = addComponent(new Ec_Visual(screen, prefab, this));
            visual.hide();
        }

        /// <summary>
        /// The launch keeps the given speed but turns the heading by a random variance; if
        /// getRandom returns values from 0 to 1, the turn is within ±0.25 rad. The same variance is
        /// applied as torque, so the spin's sign matches the turn.
        /// </summary>
        public void blow(Vector2 initialvelocity)
        {
            this.initialvelocity = initialvelocity;
            
            float angle = Helper.vector2ToAngle(initialvelocity);
            float vel = initialvelocity.Length();
            float variance = (Helper.getRandom() - 0.5f) * LEAFANGVARIANCE;
            
            // Rebuilds the velocity from angle and speed so that only its direction changes.
            body.LinearVelocity = new Vector2((float)Math.Cos(angle + variance) * vel, (float)Math.Sin(angle + variance) * vel);
            body.Rotation = angle;
            body.ApplyTorque(variance);
            
            visual.show();
            timer.start((int)Timers.Destroy);
        }

        /// <summary>
        /// Any timer id ends the leaf.
        /// </summary>
        public void timerCallback(int idtimer)
        {
            kill();
        }
        
        public override bool update(long ms)
        {
            // Each tick removes initialvelocity × ms / 1000; with (2, 0) and 16 ms that is (0.032,
            // 0), so about one second of ticks removes the whole launch velocity. Before blow the
            // stored velocity is zero and nothing changes.
            body.LinearVelocity -= initialvelocity * ms / WINDRESISTANCE;
            return base.update(ms);
        }
        
        public override EntityState save()
        {
            return null;
        }
    }
}
