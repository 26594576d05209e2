/*
 * Builds a light sprite for an entity from the prefab's "LIGHT" record and registers it in the
 * game screen's light list, which cameras render into their light maps; delete unregisters it, and
 * the other methods toggle drawing, tint it, sync animated lights and advance the sprite.
 */
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;
using RenvoLix;

namespace Strength_In_Arms
{
	public class Ec_Light : Ec
	{	
		protected Entity entity;
		
		protected Visual light;
		
		public Ec_Light (ScreenPhysic_Game screen, int prefab, Entity entity) : base(screen)
		{
			this.entity = entity;
			
			// Record fields in order: sprite index, subimage, origin, resize.
			string[] c = PrefabManager.getPrefab(prefab, "LIGHT");
			
			light = SpriteManager.makeSprite(entity, int.Parse(c[0]));
			light.subimage = c[1];
			light.origin = Helper.parseV2(c[2]);
			light.resize = Helper.parseV2(c[3]);
			
			screen.addLight(light);
		}
		
		public override void delete ()
		{
			(screen as ScreenPhysic_Game).removeLight(light);
		}
		
		public void turnOn()
		{
			light.shoulddraw = true;
		}
		
		public void turnOff()
		{
			light.shoulddraw = false;
		}
		
		public void setColor(Color color)
		{
			light.color = color;
		}
		
		public void syncAnimation(Ec_Animation animation)
		{
			if(light is Visual_Animation)
			{
				(light as Visual_Animation).setSyncAnimation(animation);
			}
		}
		
		//Inherited
		public override void update (long ms)
		{
			light.update (ms);
		}
	}
}
