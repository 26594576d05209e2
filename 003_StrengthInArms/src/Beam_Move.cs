/*
 * Moves a Beam subentity back and forth along the straight segment between two editor handles. The
 * constructor adds handle, subentity and visual components, spawns the beam from the prefab id in
 * the first EXTRA value, and hides this entity's own sprite. Each update steps a 0-to-1 fraction,
 * flips direction at either end and places the beam by linear interpolation between handles 1 and
 * 2. Dragging a handle keeps this entity's position at the segment midpoint, and save and load
 * carry the handle points in the state's extra data.
 */
using System;
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class Beam_Move : Entity, IEcHandles, IEditable
    {
        private const float SPEED = 0.01f;
        private Beam beam;
        private Ec_Handle handle;
        /// <summary>
        /// Fraction along the segment: 0 puts the beam on handle 1 and 1 puts it on handle 2.
        /// </summary>
        private float state=0;
        /// <summary>
        /// Direction of travel, 1 or -1. It starts at 0, so the first update leaves state at 0 and
        /// the lower bound check then sets it to 1.
        /// </summary>
        private int rev;
        private Ec_Subentities subentities;
        private Ec_Visual visual;

        public Beam_Move(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.handle = addComponent(new Ec_Handle(screen, prefab, this));
            this.subentities = addComponent(new Ec_Subentities(screen, prefab, this));
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
            String[] pre = PrefabManager.getPrefab(prefab, "EXTRA");
            this.beam = subentities.addSubentity<Beam>(int.Parse(pre[0]), position);
            this.visual.visual.shoulddraw = false;
        }
        public override void load(EntityState state)
        {
            // extra[0] must be the Vector2[] that save() stores from handle.save().
            this.handle.load(state.extra[0] as Vector2[]);
            base.load(state);
        }
        public void handleCallback(int index, ref Vector2 point)
        {
            Vector2 pa = this.handle.getHandlePosition(1), pb = this.handle.getHandlePosition(2);
            // The moved handle still holds its old point here; its new one is point.
            if (index == 1) { pa = point; } else { pb = point; }
            // Only the two handle points are stored, so the entity's own position is kept at their
            // midpoint whenever either one moves.
            this.position = (pa + pb) / 2f;
            this.handle.setHandlePosition(1, pa);
            this.handle.setHandlePosition(2, pb);
        }
        public override bool update(long ms)
        {
            // The step is per update and ignores ms: at 0.01 per call the beam crosses from handle
            // 1 to handle 2 in 100 updates.
            this.state += Beam_Move.SPEED * rev;
            if (this.state >= 1f) { this.rev = -1; }
            if (this.state <= 0f) { this.rev = 1; }
            Vector2 pa = this.handle.getHandlePosition(1), pb = this.handle.getHandlePosition(2);
            beam.position = Vector2.Lerp(pa, pb, state);
            return base.update(ms);
        }


        public override EntityState save()
        {
            return new EntityState(this.id, this.position, this.handle.save());
        }

        /// <summary>
        /// Both interfaces declare kill, so each gets an explicit implementation that forwards to
        /// Entity's kill.
        /// </summary>
        void IEcHandles.kill() => base.kill();

        void IEditable.kill() => base.kill();

        float IEditable.distance => base.distance;
    }
}
