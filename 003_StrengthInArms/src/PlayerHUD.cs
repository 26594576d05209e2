/*
 * HUD panel that creates five subentities from the prefab ids at EXTRA indexes 0 to 4: a name, a
 * portrait, gold and life displays and a health meter. Each setter forwards to its matching
 * subentity.
 */
using RenvoLix;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
	class PlayerHUD : Entity_HUD
	{
		private static readonly Vector2 NAMEPOS = new Vector2(30f, 55f);
		private static readonly Vector2 PORTRAITPOS = new Vector2(30f, 35f);
		private static readonly Vector2 GOLDPOS = new Vector2(75f, 20f);
		private static readonly Vector2 LIFEPOS = new Vector2(75f, 50f);
		private static readonly Vector2 HEALTHPOS = new Vector2(0f, 75f);

		HUDName name;
		Portrait portrait;
		StatDisplay gold;
		StatDisplay life;
		Meter health;

		protected Ec_Subentities subentities;

		public PlayerHUD(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));

			string[] data = PrefabManager.getPrefab(prefab, "EXTRA");

			// Layout constants are offset by half the panel size, so (0,0) in them maps to
			// -size/2. For example, NAMEPOS (30,55) on a 200x100 panel becomes (-70,5).
			name = subentities.addSubentity<HUDName>(int.Parse(data[0]), NAMEPOS - size / 2);
			portrait = subentities.addSubentity<Portrait>(int.Parse(data[1]), PORTRAITPOS - size / 2);
			gold = subentities.addSubentity<StatDisplay>(int.Parse(data[2]), GOLDPOS - size / 2);
			life = subentities.addSubentity<StatDisplay>(int.Parse(data[3]), LIFEPOS - size / 2);
			health = subentities.addSubentity<Meter>(int.Parse(data[4]), HEALTHPOS - size / 2);
		}

		public void setName(string name)
		{
			this.name.setName(name);
		}

		public void setGold(float gold)
		{
			this.gold.setStat(gold);
		}

		public void setLife(float life)
		{
			this.life.setStat(life);
		}

		public void setHealth(float health)
		{
			this.health.setValue(health);
		}
	}
}
