// Usage, from the repository root: dotnet run --project tools/WorldGenerator [-- <Worlds folder>] (default 003_StrengthInArms/Worlds).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using RenvoLix;
using Strength_In_Arms;

namespace WorldGenerator
{
    /// <summary>
    /// Writes world 1 (W1.world), its levels (Base/Levels/W1L1.slv, W1L2.slv, W1L3.slv) and the
    /// tutorial level (Base/Levels/TUTORIAL.slv): the game's own state classes, serialized with
    /// RenvoLix.SaveFormatter, the formatter the game reads them with. The game cannot author a
    /// world, so these files are made here and committed. Extras.cs adds the levels' creatures,
    /// gadgets and boss.
    /// </summary>
    static class Program
    {
        // Prefab ids (Worlds/Base/Prefabs/PlayWorld.pack).
        const int SCENE = 1000;         // background
        const int FLOOR = 3410;         // platform 300x50
        const int WALL = 3420;          // platform 100x200
        const int LEDGE = 3010;         // platform 200x50
        const int DOOR_BACK = 4010;     // door sending "Back": leaves the world for world select
        const int ARMOURY = 4020;
        const int DOOR_LEVEL = 4252;
        const int SPAWNPOINT = 6100;
        const int GOLD = 6200;
        const int LIFE = 6210;
        const int CHECKPOINT = 6300;
        const int ENDPOINT = 6400;
        const int INTRO = 1100;         // intro video of world 1
        const int PLAYERSPAWN = 6000;   // spawnid of every world and level
        const int IMAGE = 113;          // level image shown by level detail and pause

        const int AMBIENT = 10;
        const float SHADERLEVEL = 0.5f;
        const int MUSIC_OVERWORLD = 10, MUSIC_LEVEL = 11, MUSIC_BOSS = 12;

        const string AUTHOR = "Strength In Arms";
        const string LEVELS = "Base/Levels/";

        static void Main(string[] args)
        {
            string worlds = args.Length > 0 ? args[0] : "003_StrengthInArms/Worlds";

            write(worlds, "W1.world", world1());
            write(worlds, LEVELS + "W1L1.slv", Extras.level1(level1()));
            write(worlds, LEVELS + "W1L2.slv", Extras.level2(level2()));
            write(worlds, LEVELS + "W1L3.slv", Extras.level3(level3()));
            write(worlds, LEVELS + "TUTORIAL.slv", Extras.tutorial(tutorial()));
        }

        static void write(string worlds, string name, ScreenState state)
        {
            string path = Path.Combine(worlds, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Stream stream = File.Open(path, FileMode.Create))
            {
                SaveFormatter.create().Serialize(stream, state);
            }
            Console.WriteLine("Wrote " + path);
        }

        /// <summary>
        /// World 1: the back door, the armoury and the doors of levels 1, 2 and 3 (boss) on one
        /// floor. A level door is locked until the level before it is won; the intro marks level 0.
        /// </summary>
        static ScreenState_World world1()
        {
            Vector2 bounds = new Vector2(2400, 1000);
            List<EntityState> e = new List<EntityState>();
            room(e, bounds);

            e.Add(new EntityState(DOOR_BACK, new Vector2(-1050, 335)));
            e.Add(new EntityState(ARMOURY, new Vector2(-700, 335)));
            e.Add(new EntityState(DOOR_LEVEL, new Vector2(-300, 335), LEVELS + "W1L1.slv"));
            e.Add(new EntityState(DOOR_LEVEL, new Vector2(200, 335), LEVELS + "W1L2.slv"));
            e.Add(new EntityState(DOOR_LEVEL, new Vector2(700, 335), LEVELS + "W1L3.slv"));

            ScreenState_World world = new ScreenState_World();
            fill(world, "Strength_In_Arms.ScreenGame_World", "World 1", bounds, new Vector2(-900, 300), MUSIC_OVERWORLD, e);
            world.world = 1;
            world.idintro = INTRO;
            return world;
        }

        /// <summary>
        /// Level 1: walk right over a floor with a gap to fall into; gold, a life on a ledge, a
        /// checkpoint before the gap and the endpoint at the far end.
        /// </summary>
        static ScreenState_Level level1()
        {
            Vector2 bounds = new Vector2(3000, 1200);
            List<EntityState> e = new List<EntityState>();
            room(e, bounds, 150);

            e.Add(new EntityState(SPAWNPOINT, new Vector2(-1300, 430)));
            e.Add(new EntityState(GOLD, new Vector2(-1000, 440)));
            e.Add(new EntityState(GOLD, new Vector2(-900, 440)));
            e.Add(new EntityState(GOLD, new Vector2(-800, 440)));
            e.Add(new EntityState(LEDGE, new Vector2(-500, 350)));
            e.Add(new EntityState(LIFE, new Vector2(-500, 280)));
            e.Add(new EntityState(CHECKPOINT, new Vector2(-200, 430)));
            e.Add(new EntityState(GOLD, new Vector2(700, 440)));
            e.Add(new EntityState(GOLD, new Vector2(800, 440)));
            e.Add(new EntityState(ENDPOINT, new Vector2(1350, 425)));

            return level("Strength_In_Arms.ScreenGame_Level", "Level 1", 1, 1, MUSIC_LEVEL, bounds, new Vector2(-1300, 430), e);
        }

        /// <summary>
        /// Level 2: a pit crossed on three ledges, with gold on each.
        /// </summary>
        static ScreenState_Level level2()
        {
            Vector2 bounds = new Vector2(3000, 1200);
            List<EntityState> e = new List<EntityState>();
            room(e, bounds, -150, 150, 450);

            e.Add(new EntityState(SPAWNPOINT, new Vector2(-1300, 430)));
            e.Add(new EntityState(GOLD, new Vector2(-1000, 440)));
            e.Add(new EntityState(CHECKPOINT, new Vector2(-500, 430)));
            e.Add(new EntityState(LEDGE, new Vector2(-100, 400)));
            e.Add(new EntityState(GOLD, new Vector2(-100, 340)));
            e.Add(new EntityState(LEDGE, new Vector2(200, 300)));
            e.Add(new EntityState(GOLD, new Vector2(200, 240)));
            e.Add(new EntityState(LEDGE, new Vector2(450, 400)));
            e.Add(new EntityState(GOLD, new Vector2(450, 340)));
            e.Add(new EntityState(LIFE, new Vector2(1000, 440)));
            e.Add(new EntityState(ENDPOINT, new Vector2(1350, 425)));

            ScreenState_Level state = level("Strength_In_Arms.ScreenGame_Level", "Level 2", 1, 2, MUSIC_LEVEL, bounds, new Vector2(-1300, 430), e);
            state.difficulty = 2;
            return state;
        }

        /// <summary>
        /// Level 3, the boss level (ScreenLevel_Boss: silent until the boss wakes, then music 12).
        /// </summary>
        static ScreenState_Level level3()
        {
            Vector2 bounds = new Vector2(2400, 1000);
            List<EntityState> e = new List<EntityState>();
            room(e, bounds);

            e.Add(new EntityState(SPAWNPOINT, new Vector2(-1000, 330)));
            // The Mechacroc is added by Extras.level3 (its death wins the level), which takes this
            // endpoint out.
            e.Add(new EntityState(ENDPOINT, new Vector2(1050, 325)));

            ScreenState_Level state = level("Strength_In_Arms.ScreenLevel_Boss", "Mechacroc", 1, 3, MUSIC_BOSS, bounds, new Vector2(-1000, 330), e);
            state.difficulty = 3;
            return state;
        }

        /// <summary>
        /// The tutorial (from the tutorial question; winning or leaving returns to world select):
        /// gold to walk through, two steps up to a life, a checkpoint and the endpoint.
        /// </summary>
        static ScreenState_Level tutorial()
        {
            Vector2 bounds = new Vector2(2400, 1000);
            List<EntityState> e = new List<EntityState>();
            room(e, bounds);

            e.Add(new EntityState(SPAWNPOINT, new Vector2(-1000, 330)));
            e.Add(new EntityState(GOLD, new Vector2(-700, 340)));
            e.Add(new EntityState(GOLD, new Vector2(-600, 340)));
            e.Add(new EntityState(LEDGE, new Vector2(-200, 300)));
            e.Add(new EntityState(LEDGE, new Vector2(100, 200)));
            e.Add(new EntityState(LIFE, new Vector2(100, 130)));
            e.Add(new EntityState(CHECKPOINT, new Vector2(400, 330)));
            e.Add(new EntityState(ENDPOINT, new Vector2(1050, 325)));

            return level("Strength_In_Arms.ScreenLevel_Tutorial", "Tutorial", 1, 0, MUSIC_LEVEL, bounds, new Vector2(-1000, 330), e);
        }

        /// <summary>
        /// The background, a floor of 300-wide platforms 100 above the bottom edge (below which
        /// things die), left out where a gap centre is given, and wall columns at both side edges.
        /// </summary>
        static void room(List<EntityState> e, Vector2 bounds, params float[] gaps)
        {
            e.Add(new EntityState(SCENE, Vector2.Zero));
            float y = bounds.Y / 2 - 100;
            for (float x = -bounds.X / 2 + 150; x < bounds.X / 2; x += 300)
            {
                if (Array.IndexOf(gaps, x) < 0)
                {
                    e.Add(new EntityState(FLOOR, new Vector2(x, y)));
                }
            }
            for (float wy = y - 150; wy > -bounds.Y / 2; wy -= 200)
            {
                e.Add(new EntityState(WALL, new Vector2(-bounds.X / 2, wy)));
                e.Add(new EntityState(WALL, new Vector2(bounds.X / 2, wy)));
            }
        }

        static ScreenState_Level level(string baseclass, string name, int world, int number, int music, Vector2 bounds, Vector2 spawn, List<EntityState> e)
        {
            ScreenState_Level state = new ScreenState_Level();
            fill(state, baseclass, name, bounds, spawn, music, e);
            state.world = world;
            state.level = number;
            state.difficulty = 1;
            state.idimage = IMAGE;
            return state;
        }

        static void fill(ScreenState_Game state, string baseclass, string name, Vector2 bounds, Vector2 spawn, int music, List<EntityState> e)
        {
            state.baseclass = baseclass;
            state.name = name;
            state.bounds = bounds;
            state.mincamera = new Vector2(1200, 700);
            state.maxcamera = new Vector2(1600, 1000);
            state.spawnpoint = spawn;
            state.spawnid = PLAYERSPAWN;
            state.entities = e.ToArray();
            state.author = AUTHOR;
            state.finalized = true;
            state.iditem = 0;
            state.ideffect = AMBIENT;
            state.shaderlevel = SHADERLEVEL;
            state.idmusic = music;
        }
    }
}
