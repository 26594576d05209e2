/*
 * Editor point that belongs to an owner implementing IEcHandles. setHandleOwner and setIndex bind
 * it to that owner. Every later assignment to position is first passed by reference to the owner's
 * handleCallback, which may rewrite the point before it is stored. setPositionNoCallback and
 * destroyNoCallback skip the owner, so the owner can move or remove its own handles without being
 * called back. The handle is hidden outside edit mode and saves no state.
 */
using RenvoLix;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Strength_In_Arms
{
    public class EditorHandle : Entity, IEditable
    {
        private IEcHandles handleowner;
        private Ec_Visual visual;
        int index;
        public override Vector2 position
        {
            get
            {
                return base.position;
            }
            set
            {
                // With no owner the value is stored as given; with an owner, whatever
                // handleCallback leaves in value is stored.
                if (this.handleowner != null)
                {
                    this.handleowner.handleCallback(this.index, ref value);
                }
                base.position = value;
            }
        }

        public EditorHandle(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.visual = base.addComponent(new Ec_Visual(screen, prefab, this));
            if (!screen.editmode)
            {
                visual.hide();
            }
        }

        /// <summary>
        /// Deleting a handle also kills its owner, so setHandleOwner must have been called before
        /// delete.
        /// </summary>
        public override void delete()
        {
            this.handleowner.kill();
            base.delete();
        }

        public void destroyNoCallback()
        {
            base.delete();
        }

        public void setHandleOwner(IEcHandles handleowner)
        {
            this.handleowner = handleowner;
        }
        public void setIndex(int index)
        {
            this.index = index;
        }

        public void setPositionNoCallback(Vector2 point)
        {
            base.position = point;
        }

        public override EntityState save()
        {
            return null;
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
        
    }
}
