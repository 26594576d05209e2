/*
 * Places and removes grid-snapped platform tiles in the level editor, choosing each tile's prefab
 * from which of its four neighbour cells are filled. The constructor scans a range of prefab
 * packs, shifted per world on level screens, and sorts every prefab with a PLATFORM segment into
 * one of 16 buckets by the index in that segment. The position setter snaps to a 100-unit grid and
 * records whether the snap changed cell, which lets primary and secondary paint or erase while
 * dragging. After a tile is added or removed, each neighbouring tile is replaced by a fresh piece
 * chosen for the new layout.
 */
using System;
using System.Collections.Generic;
using RenvoLix;
using Microsoft.Xna.Framework;



namespace Strength_In_Arms
{
    public class EditorTool_Platform : EditorTool
    {
        /// <summary>
        /// One bucket for each combination of the four neighbour bits below, so bucket indexes run
        /// from 0 to 15.
        /// </summary>
        private const int PLATFORMTYPES  = 16;
        private const float SNAPGRIDX = 100f;
        private const float SNAPGRIDY = 100f;
        /// <summary>
        /// Bit flags for a filled cell above, left, right and below; placePiece ORs them into a
        /// bucket index.
        /// </summary>
        private const int UPMASK = 1;
        private const int LEFTMASK = 2;
        private const int RIGHTMASK = 4;
        private const int DOWNMASK = 8;

        /// <summary>
        /// Indexed by neighbour mask, each entry holds the prefab ids whose PLATFORM segment names
        /// that mask.
        /// </summary>
        private int[][] idplatforms;
        private Ec_Visual visual;
        /// <summary>
        /// True only when the last snapped position differs from the one before, so holding a
        /// button inside one cell edits nothing more.
        /// </summary>
        private bool moved = false;
        private bool pressed = false;
        public override Vector2 position
        {
            set
            {
				// Rounds to the nearest multiple of 100: X = 149 becomes 100 and X = 151 becomes
				// 200.
				value.X = (float) Math.Round(value.X / SNAPGRIDX) * SNAPGRIDX;
				value.Y = (float) Math.Round(value.Y / SNAPGRIDY) * SNAPGRIDY;
				this.moved = value != this.position;
                base.position = value;
            }
        }

        public EditorTool_Platform(ScreenPhysic_Game screen, Entity parent, int prefab)
            : base(screen, parent, prefab)
        {
			this.idplatforms = new int[PLATFORMTYPES][];
			List<int>[] ids = new List<int>[PLATFORMTYPES];
			for(int i = 0; i < PLATFORMTYPES; i++)
			{
				ids[i] = new List<int>();
			}

            visual = base.addComponent(new Ec_Visual(screen, prefab, this));
            
            string[] data = PrefabManager.getPrefab(prefab, "EXTRA");
            int packstart = int.Parse(data[0]);
            int packend = int.Parse(data[1]);
            // On level screens the pack range moves by world * 10000, so world 2 with EXTRA 100
            // and 199 reads packs 20100 to 20199.
            if(screen is ScreenGame_Level)
            {
                
                packstart += ((ScreenGame_Level)screen).world * 10000;
                packend += ((ScreenGame_Level)screen).world * 10000;
            }
            Pack[] packs = PrefabManager.getPacks(packstart, packend);

            foreach (Pack pack in packs)
            {
                MenuRow row = new MenuRow();

                Prefab[] prefabs = pack.getPrefabs();
                foreach (Prefab plateprefab in prefabs)
                {
                    if (plateprefab.hasSegment("PLATFORM"))
                    {
                        string[] segment = plateprefab.getSegment("PLATFORM");
						// The segment's first field is the bucket index and must lie in 0 to 15 to
						// index ids.
						int plateindex = int.Parse(segment[0]);
						ids[plateindex].Add(plateprefab.getId());
                    }
                }
            }
			for(int i = 0; i < PLATFORMTYPES; i++)
			{
				this.idplatforms[i] = ids[i].ToArray();
			}
        }

        public override void setColor(Color color)
        {
            this.visual.visual.color = color;
        }

        private void placePiece(Vector2 pos)
        {
			// Mask from the filled cells one grid step away; tiles above and to the right give 1 |
			// 4 = 5, so a random prefab from bucket 5 is used.
			int platemask = 0;

			// Each probe searches a third of a cell around the neighbour cell's centre, which
			// finds a tile snapped there but not one in the next cell.
			List<Platform> result1 = this.screen.getAllPoint<Platform>(pos - new Vector2(0f, SNAPGRIDY), SNAPGRIDX/3f, new List<Platform>());
			List<Platform> result2 = this.screen.getAllPoint<Platform>(pos - new Vector2(SNAPGRIDX, 0f), SNAPGRIDX/3f, new List<Platform>());
			List<Platform> result3 = this.screen.getAllPoint<Platform>(pos + new Vector2(SNAPGRIDX, 0f), SNAPGRIDX/3f, new List<Platform>());
			List<Platform> result4 = this.screen.getAllPoint<Platform>(pos + new Vector2(0f, SNAPGRIDY), SNAPGRIDX/3f, new List<Platform>());
			if(result1.Count != 0)
			{
				platemask |= UPMASK;
			}
			if(result2.Count != 0)
			{
				platemask |= LEFTMASK;
			}
			if(result3.Count != 0)
			{
				platemask |= RIGHTMASK;
			}
			if(result4.Count != 0)
			{
				platemask |= DOWNMASK;
			}

			// Adds the tile without removing anything at pos; callers kill the old tile
			// themselves, using lists gathered before this call.
			this.screen.addEntity<Platform>(this.idplatforms[platemask][Helper.getRandomIndex(this.idplatforms[platemask].Length)], pos);
        }

        public override void primary(Input_Digital_State state)
        {
			// A move acts only once this tool has had a press of its own, so the press that chose
			// it from the editor's menu, still held, changes no tile.
			pressed |= state == Input_Digital_State.press;
			// A fresh press always acts; a held button acts again only after a press reached this
			// tool and the snapped cell has changed.
			if(state == Input_Digital_State.press || (moved && pressed))
            {
                // All five probes run before any tile is added or killed, so the lists hold only
                // tiles that existed beforehand and never the pieces placed below.
                List<Platform> result1 = this.screen.getAllPoint<Platform>(this.position, SNAPGRIDX/3f, new List<Platform>());

                List<Platform> result2 = this.screen.getAllPoint<Platform>(this.position - new Vector2(0f, SNAPGRIDY), SNAPGRIDX/3f, new List<Platform>());
                List<Platform> result3 = this.screen.getAllPoint<Platform>(this.position - new Vector2(SNAPGRIDX, 0f), SNAPGRIDX/3f, new List<Platform>());
                List<Platform> result4 = this.screen.getAllPoint<Platform>(this.position + new Vector2(SNAPGRIDX, 0f), SNAPGRIDX/3f, new List<Platform>());
                List<Platform> result5 = this.screen.getAllPoint<Platform>(this.position + new Vector2(0f, SNAPGRIDY), SNAPGRIDX/3f, new List<Platform>());

                // Empty cell: place a tile, then replace each filled neighbour with a new piece
                // whose mask now counts this tile, and kill the old neighbour. Filled cell: only
                // remove what is there.
                if (result1.Count == 0)
                {
					this.placePiece(this.position);
                    if (result2.Count > 0)
                    {
						this.placePiece(this.position - new Vector2(0f, SNAPGRIDY));
						foreach (Platform remove in result2)
                        {
                            remove.kill();
                        }
                    }
                    if (result3.Count > 0)
                    {
						this.placePiece(this.position - new Vector2(SNAPGRIDX, 0f));
                        foreach (Platform remove in result3)
                        {
                            remove.kill();
                        }
                    }
                    if (result4.Count > 0)
                    {
						this.placePiece(this.position + new Vector2(SNAPGRIDX, 0f));
						foreach (Platform remove in result4)
                        {
                            remove.kill();
                        }
                    }
                    if (result5.Count > 0)
                    {
						this.placePiece(this.position + new Vector2(0f, SNAPGRIDY));
                        foreach (Platform remove in result5)
                        {
                            remove.kill();
                        }
                    }
                }
                else
                {
                    foreach (Platform remove in result1)
                    {
                        remove.kill();
                    }
                }

            }
        }

        /// <summary>
        /// Erases the tile under the tool and replaces each filled neighbour with a newly chosen
        /// piece; unlike primary, a held button erases on every change of cell with no press needed
        /// first.
        /// </summary>
        public override void secondary(Input_Digital_State state)
        {
			if(state == Input_Digital_State.press || moved)
            {
                List<Platform> result1 = this.screen.getAllPoint<Platform>(this.position, SNAPGRIDX/3f, new List<Platform>());

                List<Platform> result2 = this.screen.getAllPoint<Platform>(this.position - new Vector2(0f, SNAPGRIDY), SNAPGRIDX/3f, new List<Platform>());
                List<Platform> result3 = this.screen.getAllPoint<Platform>(this.position - new Vector2(SNAPGRIDX, 0f), SNAPGRIDX/3f, new List<Platform>());
                List<Platform> result4 = this.screen.getAllPoint<Platform>(this.position + new Vector2(SNAPGRIDX, 0f), SNAPGRIDX/3f, new List<Platform>());
                List<Platform> result5 = this.screen.getAllPoint<Platform>(this.position + new Vector2(0f, SNAPGRIDY), SNAPGRIDX/3f, new List<Platform>());

                // With nothing under the tool, nothing is changed, even when neighbours exist.
                if (result1.Count != 0)
                {
                    foreach (Platform remove in result1)
                    {
                        remove.kill();
                    }

                    if (result2.Count > 0)
                    {
						this.placePiece(this.position - new Vector2(0f, SNAPGRIDY));
						foreach (Platform remove in result2)
                        {
                            remove.kill();
                        }
                    }
                    if (result3.Count > 0)
                    {
						this.placePiece(this.position - new Vector2(SNAPGRIDX, 0f));
                        foreach (Platform remove in result3)
                        {
                            remove.kill();
                        }
                    }
                    if (result4.Count > 0)
                    {
						this.placePiece(this.position + new Vector2(SNAPGRIDX, 0f));
						foreach (Platform remove in result4)
                        {
                            remove.kill();
                        }
                    }
                    if (result5.Count > 0)
                    {
						this.placePiece(this.position + new Vector2(0f, SNAPGRIDY));
                        foreach (Platform remove in result5)
                        {
                            remove.kill();
                        }
                    }

                }
            }
        }
    }
}
