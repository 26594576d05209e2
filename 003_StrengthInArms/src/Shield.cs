/*
 * An item that blocks while its button is held: activate sets defend on down and clears it on
 * release, switching animations each time. hit zeroes damage from in front of the player's aim
 * unless the hit is unblockable. The first such hit after the invulnerability timer ends plays a
 * deflect sound, turns the push opposite the aim and restarts the timer. Further blocked hits
 * before the timer ends also lose their force.
 */
using System;
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	class Shield : Entity_Item
	{
		enum Sounds
		{
			Deflect
		}

		enum Timers
		{
			Invuln
		}

		private const String IDDEFAULT = "Default";
		private const String IDDEFENSE = "ADefense";

		private bool defend = false;

		private Ec_Sound sound;
		private Ec_Timer timer;

		public Shield(Screen_Physic screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			sound = addComponent<Ec_Sound>(new Ec_Sound(screen, prefab, this));
			timer = addComponent<Ec_Timer>(new Ec_Timer(screen, prefab));
		}

		public void hit(ref float damage, ref float force, ref Vector2 hitdirection, ref HitEffect effect)
		{
			if(defend && (effect & HitEffect.Unblockable) != HitEffect.Unblockable)
			{
				if (player != null)
				{
					// Only hits whose reversed direction is within 90 degrees of the aim are
					// blocked.
					if (Math.Abs(Helper.vector2ToAngle(player.getAim(), -hitdirection)) < Math.PI / 2)
					{
						damage = 0;

						if(timer.hasEnded((int)Timers.Invuln))
						{
							sound.play((int)Sounds.Deflect);
							float angle = Helper.vector2ToAngle(player.getAim());
							// The push is set opposite the aim, so an aim angle of 0 gives (-1,
							// 0).
							hitdirection = -new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
							timer.start((int)Timers.Invuln);
						}
						else
						{
							force = 0;
						}
					}
				}
			}
		}

		public override bool canUnequip()
		{
			// The shield cannot be unequipped while it is defending.
			return !defend;
		}

		public override void unequip()
		{
			defend = false;
			animation.play(IDDEFAULT);

			base.unequip();
		}

		public override void activate(Input_Digital_State type)
		{
			base.activate(type);

			if(type == Input_Digital_State.down)
			{
				defend = true;
				animation.play(IDDEFENSE);
			}

			if(type == Input_Digital_State.release)
			{
				defend = false;
				animation.play(IDDEFAULT);
			}
		}

		public override void orient(Arm holder)
		{
			base.orient(holder);

			if(defend)
			{
				distance = holder.distance + DISTANCESTEP; //Not really a safe hack, but fine...
			}
			else
			{
				if(player != null)
				{
					// When not defending, an arm farther than the player puts the shield on the
					// right one step beyond the arm. Otherwise it faces left and keeps its
					// distance.
					if(holder.distance > player.distance)
					{
						direction = Direction.Right;
						distance = holder.distance + DISTANCESTEP;
					}
					else
					{
						direction = Direction.Left;
					}
				}
			}
		}
	}
}
