/*
 * A menu that starts hidden; its constructor requires the prefab's first EXTRA field to parse as
 * an integer.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

	public class Menu_Player : Menu
	{
		public Menu_Player(Screen screen, Entity parent, int prefab) : base(screen, parent, prefab)
		{
			string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
			int health = int.Parse(extra[0]);
		    
		    hide();
		}
	}
}
