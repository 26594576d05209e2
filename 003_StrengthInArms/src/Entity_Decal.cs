/*
 * A decorative entity carrying only its prefab's visual; the explicit IEditable members hand kill
 * and distance straight to Entity so the editor can act on it.
 */
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
	//Registers entity as Editable
	public class Entity_Decal : Entity, IEditable
	{
		protected Ec_Visual visual;
		
		public Entity_Decal (Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
		{
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}
		
		//Inherited
		void IEditable.kill ()
		{
			base.kill();
		}
		
		float IEditable.distance {
			get {
				return base.distance;
			}
		}
	}
}
