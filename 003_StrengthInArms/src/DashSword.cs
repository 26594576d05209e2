using Microsoft.Xna.Framework;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace Strength_In_Arms
{
	using RenvoLix;
    
	/// <summary>
	/// An item that dashes the player along their aim and damages damagables in a cone. It can be
	/// used again once the dash has ended.
	/// </summary>
	class DashSword : Entity_Item
	{
        private const float ANGLERANGE = MathHelper.PiOver2;
        private const float RANGE = 100;
        private const float STOPSPEED = 0.2f;
        
        public bool charged;
        
        private float damage;
        private string idattack;
        
		public DashSword(Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
        {
            charged = true;
        	
            // EXTRA has to hold the damage as a float and then the attack animation id.
            string[] extra = PrefabManager.getPrefab(prefab, "EXTRA");
            damage = float.Parse(extra[0], CultureInfo.InvariantCulture);
            idattack = extra[1];
		}
        
        public override void activate(Input_Digital_State type)
        {
            if (type == Input_Digital_State.press && charged)
            {
                if (player != null)
                {
                    animation.playSingle(idattack);
                    player.body.IgnoreGravity = true;
                    // The aim is normalised, so the dash starts at speed 1. A zero aim would
                    // normalise to NaN.
                    player.body.LinearVelocity = Vector2.Normalize(player.getAim());
                    
                    // The end of the attack animation sets charged back to true.
                    charged = false;
                }
            }
            
            base.activate(type);
        }
        
        public override void animationCallback(string id, float frame)
        {
            if (player != null)
            {
                // Any frame at or above zero deals damage, so every attack frame that is reported
                // can hit the same targets again.
                if (id.Equals(idattack) && frame >= 0)
                {
                    // The player is excluded so a dash never hits its user. The cone is ANGLERANGE
                    // wide around the aim, with reach RANGE.
                    List<IDamagable> attackents = screen.getAllDirection<IDamagable>(player.position, RANGE, new List<IDamagable> { player }, Helper.vector2ToAngle(player.getAim()), ANGLERANGE);
                    
                    foreach (IDamagable damagable in attackents)
                    {
                        // The push direction is aim minus player position, not the aim itself.
                        damagable.hit(damage, 1, Helper.safeNormalize(player.getAim() - player.position), HitEffect.None);
                    }
                }
                
                // Frame -1 marks the end of the animation: gravity returns, speed is capped at
                // STOPSPEED so the dash does not carry on, and the sword can dash again.
                if (id.Equals(idattack) && frame == -1)
                {
                    player.body.IgnoreGravity = false;
                    charged = true;
                    if (player.body.LinearVelocity.Length() > STOPSPEED)
                    {
                        player.body.LinearVelocity = Vector2.Normalize(player.body.LinearVelocity) * STOPSPEED;
                    }
                }
            }
        }
	}
}
