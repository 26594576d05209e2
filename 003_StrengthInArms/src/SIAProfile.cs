/*
 * A saved player profile: name, last-played time in ticks, gold, current customizations (a default
 * sword at first), achievements, and progress for each world. For each world, worldlevel holds the
 * highest unlocked level and levelscomplete lists the finished levels. Profiles compare by
 * last-played time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvoLix;

namespace Strength_In_Arms
{
    [Serializable]
    public class SIAProfile: IComparable<SIAProfile>
    {
        public string name;
        public long lastplayed;
        public int gold;
        public int[] currentcustomizations;
        public int[] achievements;
        private Dictionary<int, int> worldlevel;
        private Dictionary<int, List<int>> levelscomplete;
        private const int IDDEFAULTSWORD = 6800;
        public float VERSION = 1;

        public SIAProfile() 
        {
            this.name = "";
            this.lastplayed = DateTime.Now.Ticks;
            this.gold = 0;
            this.currentcustomizations = new int[] { IDDEFAULTSWORD };
            this.achievements = new int[0];
            this.worldlevel = new Dictionary<int,int>();
            this.levelscomplete = new Dictionary<int,List<int>>(); 
        }

        /// <summary>
        /// Worlds that are not yet recorded report level 0.
        /// </summary>
        public int getWorldLevel(int world)
        {
            if (worldlevel.ContainsKey(world))
            {
                return worldlevel[world];
            }
            else
            {
                return 0;
            }
        }

        public bool isLevelComplete(int world, int level)
        {
            if (levelscomplete.ContainsKey(world))
            {
                if (levelscomplete[world].Contains(level))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Completing a level unlocks the next one. Max keeps the highest value, so with level 5
        /// unlocked, completing level 2 leaves 5, while completing level 6 raises it to 7.
        /// </summary>
        public void levelCompleted(int world, int level)
        {
            if (worldlevel.ContainsKey(world))
            {
                worldlevel[world] = Math.Max(worldlevel[world], level + 1);
            }
            else
            {
                worldlevel.Add(world, level + 1);
            }
            if (levelscomplete.ContainsKey(world))
            {
                // Add does not check for duplicates, so replaying a level adds it again;
                // isLevelComplete still answers correctly.
                levelscomplete[world].Add(level);
            }
            else
            {
                List<int> levels = new List<int>();
                levels.Add(level);
                levelscomplete.Add(world, levels);
            }
        }

        public int CompareTo(SIAProfile other)
        {
            // Ordering is ascending by last-played ticks, so the oldest profile sorts first.
            return lastplayed.CompareTo(other.lastplayed);
        }
    }
}
