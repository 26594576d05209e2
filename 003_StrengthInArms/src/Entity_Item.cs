/*
 * Base for items held in a player's arm. The animation drives the visual, and the virtual hooks
 * either allow unequipping or do nothing. sync points the arm along the owner's aim when the arm's
 * animation syncs with the item's. orient copies the arm's position, rotation and facing, and sets
 * the item one DISTANCESTEP below the arm's distance. setOwner must be called before sync reaches
 * the aim.
 */
using System;
using RenvoLix;
using Pheremone_Engine;
using static RenvoLix.Input;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
	public class Entity_Item : Entity, IEcAnimation
	{
		protected Player player;
		protected Ec_Animation animation;
		protected Ec_Visual visual;

		public Entity_Item(Screen_Physic screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, this));
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));

			visual.syncAnimation(animation);
		}

		public void setOwner(Player player)
		{
			this.player = player;
		}

		public virtual bool canUnequip()
		{
			return true;
		}

		public virtual void unequip()
		{ }

		public virtual void activate(Input_Digital_State type)
		{ }

		public virtual void sync(Arm holder)
		{
			if (holder.animation.sync(animation))
			{
				Vector2 aim = player.getAim();
				// Taking the absolute X folds the aim to a right-facing angle, and flipfactor then
				// mirrors it for the arm's facing direction.
				holder.armrotation = Helper.vector2ToAngle(new Vector2(Math.Abs(aim.X), aim.Y)) * Helper.flipfactor(holder.direction);
			}
			else
			{
				holder.armrotation = 0f;
			}
		}

		public virtual void orient(Arm holder)
		{
			this.position = holder.position;
			this.rotation = holder.rotation;

			this.distance = holder.distance - DISTANCESTEP;

			this.direction = holder.direction;
		}

		public virtual void animationCallback(string id, float frame)
		{ }
	}
}
