/*
 * Base class for editor tools: an entity with a light, a public ray, and virtual hooks for color,
 * target lookup and primary and secondary input. The hooks do nothing here, and getTargetEntity
 * returns null, until a subclass overrides them.
 */
using RenvoLix;

namespace Strength_In_Arms
{
    public class EditorTool : Entity
    {
        public Ray ray;
        protected Ec_Light light;

        public EditorTool(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
            this.light = base.addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));
        }

        virtual public void setColor(Microsoft.Xna.Framework.Color color) { }

        virtual public Entity getTargetEntity() { return null; }
        virtual public void primary(Input_Digital_State state) { }
        virtual public void secondary(Input_Digital_State state) { }
    }
}
