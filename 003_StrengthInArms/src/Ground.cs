/*
 * Static ground piece whose position setter snaps every assignment to a 50 by 50 grid and then
 * stretches its height to a fixed bottom line. It draws through a single Ec_Visual and passes the
 * IEditable members straight to Entity.
 */
namespace Strength_In_Arms
{
    using System;
    using RenvoLix;
    using FarseerGames.FarseerPhysics.Collisions;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// Ground display that snaps to a grid.
    /// </summary>
    public class Ground : Entity, IEditable
    {
        #region Fields
        private const float SNAPGRIDX = 50, SNAPGRIDY=50;

        private Ec_Visual visual;
        #endregion

        #region Properties
        public override Vector2 position
        {
            set
            {
                // Math.Round rounds halves to even here, so X 123 snaps to 100, and 125 (2.5
                // cells) also snaps to 100.
                value.X = (float)Math.Round(value.X / SNAPGRIDX) * SNAPGRIDX;
                value.Y = (float)Math.Round(value.Y / SNAPGRIDY) * SNAPGRIDY;
                base.position = value;
                // Height is chosen so position.Y + size.Y equals screen.bounds.Y / 2: with
                // bounds.Y 600 and a snapped Y of 100, size.Y is 600 - (100 + 300) = 200.
                size = new Vector2(size.X, screen.bounds.Y - (position.Y+screen.bounds.Y/2));
            }
        }
        #endregion

        #region Constructors
        public Ground(Screen screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            visual = addComponent(new Ec_Visual(screen, prefab, this));
        }
        #endregion

        void IEditable.kill()
        {
            base.kill();
        }

        float IEditable.distance
        {
            get { return base.distance; }
        }
    }

}
