/*
 * Chargeable blade item. A press starts charging and the charge animation, and a release plays the
 * attack animation. On the attack animation's callback, it spawns a projectile along the owner's
 * aim with strength 0.5 plus charge, then clears charge and tint. canUnequip returns false while
 * charging, and unequip resets charge, tint and animation.
 */
using System;
using System.Linq;
using RenvoLix;
using static RenvoLix.Input;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
	public class PowerBlade : Entity_Item
	{
		const float CHARGESPEED = 0.00033f;

		float charge;
		bool charging = false;

		int idprojectile;
		string idcharge;
		string idattack;

		public PowerBlade(Screen_Physic screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			string[] data = PrefabManager.getPrefab(prefab, "EXTRA");

			idprojectile = int.Parse(data[0]);
			idcharge = data[1];
			idattack = data[2];
		}

		public override bool canUnequip()
		{
			return !charging;
		}

		public override void unequip()
		{
			charging = false;
			visual.visual.color = Color.White;
			charge = 0f;
			animation.play("Default");

			base.unequip();
		}

		public override void activate(Input_Digital_State type)
		{
			if (type == Input_Digital_State.down)
			{
				charging = true;
				animation.play(idcharge, null, false);
			}

			// The release starts the attack animation.
			if (type == Input_Digital_State.release)
			{
				charging = false;
				animation.play("Default", idattack);
			}

			base.activate(type);
		}

		public override bool update(long ms)
		{
			if (charging)
			{
				// Charge is capped at 1, which takes about 3030 ms (1 / 0.00033).
				charge += CHARGESPEED * ms;
				charge = Math.Min(1f, charge);

				// Green falls from 1 to 0.5 as charge rises, while red follows the owner's colour.
				visual.visual.color = new Color(player.color.R / 255f, 1f - charge / 2, 0f);
			}

			return base.update(ms);
		}

		public override void animationCallback(string id, float frame)
		{
			if (id.Equals(idattack) && frame >= 0f)
			{
				if (player != null)
				{
					PowerBladeProjectile proj = screen.addEntity<PowerBladeProjectile>(idprojectile, position);
					proj.setOwner(parent);
					proj.init(Vector2.Normalize(player.getAim()), player.color, 0.5f + charge);
					visual.visual.color = Color.White;
					charge = 0f;
				}
			}
		}
	}
}
