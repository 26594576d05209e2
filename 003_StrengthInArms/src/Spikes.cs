/*
 * Static hazard that deals 0.2 unblockable damage, with no knockback, to any damagable body
 * touching it, and that the editor rotates with a handle. handleCallback pins handle 1 to a
 * 200-unit circle around the spikes and turns the spikes toward it. save stores the handle points
 * as the state's first extra item, and load hands them back to the handle component.
 */
using RenvoLix;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;


namespace Strength_In_Arms
{
    class Spikes : Entity_Physic, IEditable , IEcHandles
    {
        private const float DAMAGE = 0.2f;
        private const int HANDLEROTDIST = 200;

        private Ec_Handle handle;
        private Ec_Visual visual;

        public Spikes(Screen_Physic screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            body.IsStatic = true;
            this.category = CollisionCategory.Cat4;
            this.collideswith = CollisionCategory.None;
            foreach (Geom geom in geoms)
            {
                geom.OnCollision += col;
            }

            this.handle = addComponent(new Ec_Handle(screen, prefab, this));
            this.visual = addComponent(new Ec_Visual(screen, prefab, this));
        }

        public override void load(EntityState state)
        {
            base.load(state);

            if(state.extra != null)
            {
                // States saved without extra data leave the handle component as created.
                this.handle.load(state.extra[0] as Vector2[]);
            }
        }

        public bool col(Geom g1, Geom g2, ContactList cl)
        {

            if (g2.Body.UserData is IDamagable)
            {
                ((IDamagable)g2.Body.UserData).hit(DAMAGE, 0f, Vector2.Zero, HitEffect.Unblockable);
            }
            return true;
        }

        public void handleCallback(int index, ref Vector2 point)
        {
            switch (index)
            {
                case 1:
                    float angle = Helper.vector2ToAngle(point - this.position);
                    // Rotation is the handle's angle plus a quarter turn, so a handle at angle 0
                    // gives rotation Pi/2.
                    this.rotation = angle + MathHelper.PiOver2;
                    // Writing through ref puts the handle on the circle however near or far it was
                    // dragged; other handle indexes keep the dragged point.
                    point = this.position + Helper.angleToVector2(angle) * HANDLEROTDIST;
                    break;
            }
        }

        public override EntityState save()
        {
            return new EntityState(this.id, this.position, new object[]{this.handle.save()});
        }

        void IEditable.kill()
        {
            base.kill();
        }
        float IEditable.distance
        {
            get
            {
                return base.distance;
            }
        }
        /// <summary>
        /// Reached when one of its EditorHandles is deleted, so the spikes are removed along with
        /// the handle.
        /// </summary>
        void IEcHandles.kill()
        {
            base.kill();
        }
    }
}
