/*
 * Contracts for scent emitters and for entities steered through AILord.
 */
using RenvoLix;

namespace Pheremone_Engine
{
	public interface EmitsScent
	{
		Scent Emit();
	}

	public interface IEcControlled_AI : IEcControlled
	{
		void think( AILord hive, InputState state );
	}
}
