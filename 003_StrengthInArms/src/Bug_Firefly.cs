using Microsoft.Xna.Framework;

using RenvoLix;


namespace Strength_In_Arms
{
    /// <summary>
    /// Firefly version of the Bug
    /// </summary>
    public class Bug_Firefly : Bug
    {
        private Ec_Light light;
        /// <summary>
        /// Create the Bug_Firefly
        /// </summary>
        /// <param name="screen">ScreenPhysic_Game the entity is created on</param>
        /// <param name="parent">The Entity that has called this entity</param>
        /// <param name="prefab">Declaration Prefab</param>
        public Bug_Firefly(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            light = addComponent(new Ec_Light(screen, prefab, this));
            // Each firefly gets a random red component, with green fixed at 0.5 and blue at 1.
            light.setColor(new Color(Helper.getRandom(), 0.5f, 1));
        }
    }
}
