/*
 * Gathers scents from every EmitsScent object on the screen and answers steering queries against
 * them. update rebuilds the list, so queries see only scents from its last call. In queries, a
 * Scent acts as a filter whose value weights matching ids.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Pheremone_Engine
{
	public class Scent
	{
		public Vector2 position;
		public int id;
		public float value;

		/// <summary>
		/// Scent ids; the player leaves TARG behind it.
		/// </summary>
		public static class Smells
		{
			public const int TARG = 1;
		}

		public Scent( Vector2 position, int id, float value )
		{
			this.position = position;
			this.id = id;
			this.value = value;
		}
	}

	public class AILord
	{
		private RenvoLix.Screen screen;

		private List<Scent> scents;

		public AILord( RenvoLix.Screen screen )
		{
			this.screen = screen;
			scents = new List<Scent>();
		}

		public Vector2 resolve( Vector2 position, float range, params Scent[] types )
		{
			Vector2 res = Vector2.Zero;

			foreach (Scent scent in scents)
			{
				// Pull falls off linearly to zero at range. For example, with range 10, a scent 4
				// away, type.value 2 and scent.value 1, this adds 6*2*1 = 12 along the unit
				// direction.
				float str = Math.Max( 0, range - Vector2.Distance( position, scent.position ) );
				Vector2 dir = RenvoLix.Helper.safeNormalize( scent.position - position );

				foreach (Scent type in types)
				{
					if (type.id == scent.id)
					{
						res += dir * str * type.value * scent.value;
					}
				}
			}

			return res;
		}

		public Vector2? directionToScent( Vector2 position, Scent type )
		{
			float? dist = null;
			Scent best = null;

			foreach (Scent scent in scents)
			{
				if (type.id == scent.id)
				{
					float newdist = Vector2.Distance( position, scent.position );
					// Comparing with a null dist is false, so the null check lets the first match
					// become best; ties keep the earlier scent.
					if (newdist < dist || dist == null)
					{
						dist = newdist;
						best = scent;
					}
				}
			}

			if (best == null)
			{
				return null;
			}

			// The vector is not normalised, so its length is the distance to the nearest match.
			return best.position - position;
		}

		public void update( long ms )
		{
			List<EmitsScent> smells = screen.getAll<EmitsScent>( new List<EmitsScent>() );
			scents.Clear();

			foreach (EmitsScent smell in smells)
			{
				scents.Add( smell.Emit() );
			}
		}
	}
}
