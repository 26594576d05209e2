using System.Diagnostics;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using RenvoLix;
using Pheremone_Engine;

namespace Strength_In_Arms
{
	//Screen containing a physic simulator. Entities here will need a Ec_Physics to move properly based on the collisions detected
	public class Screen_Physic : Screen
	{
		public const float GRAVITY = 0.001f;
		const int PHYSICSITERATIONS = 10;
		
		public double physictime;
		public PhysicsSimulator physics;
		
		public Screen_Physic ()
		{
			// Gravity points down the positive Y axis.
			physics = new PhysicsSimulator(new Vector2(0, GRAVITY));
			physics.Iterations = PHYSICSITERATIONS;
			physics.AllowedPenetration = 0.005f;
		}
		
		public override void update (long ms)
		{
			
			Stopwatch timer = Stopwatch.StartNew();
			// The simulator step takes the raw frame milliseconds, so GRAVITY is tuned to that
			// unit.
			physics.Update(ms);
			physictime = timer.Elapsed.TotalMilliseconds;
			
			base.update (ms);
		}
	}
}
