/*
 * Grid of per-cell, per-id scent strengths centred on the world origin, where addScent keeps the
 * strongest value seen per cell.
 */
using System;

namespace Pheremone_Engine
{
	class PheremoneMap
	{
		private float gridwidthontwo;
		private float gridheightontwo;
		private int cellsize;
		private float[,,] map;

		public PheremoneMap( int width, int height, int cellsize, int smells )
		{
			this.cellsize = cellsize;
			// Counts round up, so width 100 and cellsize 32 give 4 cells spanning 128 units,
			// half-width 64.
			int cellcountwidth = (int)Math.Ceiling( (float)width / cellsize );
			int cellcountheight = (int)Math.Ceiling( (float)height / cellsize );

			gridwidthontwo = cellcountwidth * cellsize / 2f;
			gridheightontwo = cellcountheight * cellsize / 2f;

			map = new float[cellcountwidth, cellcountheight, smells];
		}

		public void addScent( Scent scent )
		{
			// X -64 maps to cell 0 and 63.9 to cell 3, while 64 gives 4, which the bounds check
			// drops.
			int x = (int)Math.Floor( (scent.position.X + gridwidthontwo) / cellsize );
			int y = (int)Math.Floor( (scent.position.Y + gridheightontwo) / cellsize );

			if (x >= 0 && x < map.GetLength(0) && y >= 0 && y < map.GetLength(1))
			{
				// scent.id indexes the third dimension, so it must be below smells.
				if (scent.value > map[x,y,scent.id])
				{
					map[x,y,scent.id] = scent.value;
				}
			}
		}

		public void update( long ms )
		{
			for (int x = 0; x < map.GetLength(0); x++)
			{
				for (int y = 0; y < map.GetLength(1); y++)
				{

				}
			}
		}
	}
}
