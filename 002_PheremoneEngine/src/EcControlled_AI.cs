/*
 * While no possessor holds the entity, each update hands control to its think method with the
 * shared AILord and input state.
 */
using Microsoft.Xna.Framework;

namespace Pheremone_Engine
{
	public class EcControlled_AI : RenvoLix.Ec_Controlled
	{
		AILord hive;

		public EcControlled_AI(RenvoLix.Screen screen, int prefab, IEcControlled_AI possessable, AILord hive)
		: base( screen, prefab, possessable )
		{
			this.hive = hive;
		}

		public override void update(long ms)
		{
			if (possessor == null)
			{
				(possessable as IEcControlled_AI).think( hive, state );
			}
		}
	}
}
