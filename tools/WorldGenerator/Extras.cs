using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using RenvoLix;
using Strength_In_Arms;

namespace WorldGenerator
{
    /// <summary>
    /// The creatures, gadgets, decals and the boss of the shipped levels (Creatures.pack,
    /// Gadgets.pack, Items.pack, Boss.pack), added to the levels Program builds. Floors: the
    /// platform tops are at y = 475 in levels 1 and 2 (bounds 3000x1200) and at y = 375 in level 3
    /// and the tutorial (2400x1000); things standing on them are placed by their half height.
    /// </summary>
    static class Extras
    {
        // Creatures (Creatures.pack) and the boss (Boss.pack).
        const int GHOSTBUNNY = 2000;    // base of a ghost bunny, 40x40
        const int BUG = 2010;           // base of a bug
        const int FIREFLY = 2020;       // base of a firefly
        const int SQUIRREL = 2100;      // grenade turret, 40x60
        const int LUMBERJACK = 2200;    // 50x90
        const int HIVE = 2300;          // mechabee hive, 60x70
        const int VULTURE = 2400;       // base of a vulture
        const int SPIKEFLOWER = 2500;   // 40x40
        const int DUMMY = 2600;         // training dummy, 40x100
        const int MECHACROC = 2700;     // the boss: torso centre 96 above its feet's soles

        // Gadgets, decals and lights (Gadgets.pack).
        const int SPIKES = 5000;        // 100x24
        const int TRAMPOLINE = 5010;    // 100x20
        const int ROPE = 5020;          // hook with nine 36-long segments hanging below it
        const int BEAM = 5040;          // hook to grab
        const int BEAM_MOVE = 5050;     // hook gliding between its two handle points
        const int FERRISWHEEL = 5060;   // pin of a wheel of radius 160
        const int FLYINGFOX = 5070;     // handle riding a wire between its two handle points
        const int SLINGSHOT = 5080;     // pad between posts at handles 2 and 3
        const int BOUNCEBOMB = 5090;    // 30x30
        const int LEAFPILE = 5200;      // 120x40
        const int LEAFBREEZE = 5210;    // leaves blowing across the whole level
        const int EMBERS = 5220;        // embers rising across the whole level
        const int ROCK = 5300;          // behind the play plane
        const int GRASS = 5310;         // placed by its foot
        const int LAMPPOST = 5320;      // placed by its top, 120 high
        const int TORCH = 5330;
        const int HEADING = 5350;       // "Strength In Arms" sign, behind the play plane
        const int SCROLL = 5360;

        const int GOLD = 6200;          // Collectable (PlayWorld.pack)
        const int ENDPOINT = 6400;      // Endpoint (PlayWorld.pack)
        const int LEDGE = 3010;         // platform 200x50 (PlayWorld.pack)
        const int POWERBLADE = 6960;    // item (Items.pack): a charged bolt, which can reach the boss's weak point

        /// <summary>
        /// Level 1: decals, harmless bugs and a dummy near the start; a leaf pile, a rope over
        /// the gap, spikes, a squirrel, a ghost bunny and a trampoline up to a gold coin later on.
        /// Nothing hostile is within reach of the spawn point.
        /// </summary>
        public static ScreenState_Level level1(ScreenState_Level state)
        {
            List<EntityState> e = new List<EntityState>(state.entities);
            e.Add(new EntityState(HEADING, new Vector2(-1000, 120)));
            e.Add(new EntityState(SCROLL, new Vector2(-1200, 360)));
            e.Add(new EntityState(ROCK, new Vector2(-1150, 445)));
            e.Add(new EntityState(GRASS, new Vector2(-700, 475)));
            e.Add(new EntityState(TORCH, new Vector2(-950, 390)));
            e.Add(new EntityState(LAMPPOST, new Vector2(-350, 355)));
            e.Add(new EntityState(BUG, new Vector2(-1000, 300)));
            e.Add(new EntityState(FIREFLY, new Vector2(-750, 250)));
            e.Add(new EntityState(DUMMY, new Vector2(-650, 425)));
            e.Add(new EntityState(LEAFPILE, new Vector2(-350, 455)));
            e.Add(new EntityState(LEAFBREEZE, new Vector2(-1300, 300)));
            e.Add(new EntityState(ROPE, new Vector2(150, 60)));
            e.Add(new EntityState(SPIKES, new Vector2(450, 463), new object[] { new Vector2[] { new Vector2(450, 263) } }));
            e.Add(new EntityState(SQUIRREL, new Vector2(600, 445)));
            e.Add(new EntityState(GHOSTBUNNY, new Vector2(950, 300)));
            e.Add(new EntityState(FIREFLY, new Vector2(700, 250)));
            e.Add(new EntityState(TRAMPOLINE, new Vector2(1100, 465)));
            e.Add(new EntityState(GOLD, new Vector2(1100, 80)));
            state.entities = e.ToArray();
            return state;
        }

        /// <summary>
        /// Level 2: a vulture and a lumberjack before the checkpoint, a slingshot and a bounce
        /// bomb at the pit's edge, a flying fox and a moving beam over the pit, a mechabee hive,
        /// a ferris wheel and a spike flower after it; embers rise all over.
        /// </summary>
        public static ScreenState_Level level2(ScreenState_Level state)
        {
            List<EntityState> e = new List<EntityState>(state.entities);
            e.Add(new EntityState(EMBERS, new Vector2(-1300, 300)));
            e.Add(new EntityState(TORCH, new Vector2(-1150, 390)));
            e.Add(new EntityState(VULTURE, new Vector2(-950, 120)));
            e.Add(new EntityState(LUMBERJACK, new Vector2(-750, 430)));
            e.Add(new EntityState(SLINGSHOT, new Vector2(-900, 330), new object[] { new Vector2[] { new Vector2(-900, 330), new Vector2(-1000, 330), new Vector2(-800, 330) } }));
            e.Add(new EntityState(BOUNCEBOMB, new Vector2(-400, 460)));
            e.Add(new EntityState(FLYINGFOX, new Vector2(135, 315), new object[] { new Vector2[] { new Vector2(-380, 250), new Vector2(650, 380) } }));
            e.Add(new EntityState(BEAM_MOVE, new Vector2(175, 150), new object[] { new Vector2[] { new Vector2(-100, 150), new Vector2(450, 150) } }));
            e.Add(new EntityState(HIVE, new Vector2(800, 200)));
            e.Add(new EntityState(FERRISWHEEL, new Vector2(1050, 130)));
            e.Add(new EntityState(SPIKEFLOWER, new Vector2(1200, 455)));
            e.Add(new EntityState(GRASS, new Vector2(900, 475)));
            state.entities = e.ToArray();
            return state;
        }

        /// <summary>
        /// Level 3, the boss level: the Mechacroc (its death wins the level, so the endpoint is
        /// taken out), two ledges to shoot its weak point from (high enough above its path that
        /// its torso, lifted by its strides, never meets them), and the power blade for every
        /// player, since only a bolt or a blast reaches the weak point (the sword's strike hits
        /// only top-level entities, Screen.getAllDirection).
        /// </summary>
        public static ScreenState_Level level3(ScreenState_Level state)
        {
            List<EntityState> e = new List<EntityState>(state.entities.Where(x => x.id != ENDPOINT));
            e.Add(new EntityState(EMBERS, new Vector2(-1100, 300)));
            e.Add(new EntityState(LEDGE, new Vector2(-150, 200)));
            e.Add(new EntityState(LEDGE, new Vector2(150, 75)));
            e.Add(new EntityState(MECHACROC, new Vector2(300, 275)));
            state.entities = e.ToArray();
            state.iditem = POWERBLADE;
            return state;
        }

        /// <summary>
        /// The tutorial: a training dummy to strike and a hook to grab.
        /// </summary>
        public static ScreenState_Level tutorial(ScreenState_Level state)
        {
            List<EntityState> e = new List<EntityState>(state.entities);
            e.Add(new EntityState(DUMMY, new Vector2(-800, 325)));
            e.Add(new EntityState(BEAM, new Vector2(700, 160)));
            state.entities = e.ToArray();
            return state;
        }
    }
}
