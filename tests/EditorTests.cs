/*
 * Drives the level editor the way a player would, through scripted pad taps on the shared game
 * harness. Each test first makes a named custom level, waits for its one player, opens the editor
 * with Select, and then uses the editor's position and button taps to choose tools and place
 * things. The tests check the tile ids the platform tool writes, a stamped item, saving and
 * reloading a level, and the pause menu's item option. The harness and global managers such as
 * ProfileManager are shared by every class in the "Game" collection, so each test relies on state
 * it sets up itself.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using RenvoLix;
using Xunit;

namespace Strength_In_Arms.Tests
{
    /// <summary>
    /// Every class in the "Game" collection receives the same GameHarness through its constructor,
    /// and xUnit does not run tests in one collection in parallel, so these tests never drive the
    /// shared game at the same moment.
    /// </summary>
    [Collection("Game")]
    public class EditorTests
    {
        GameHarness harness;

        public EditorTests(GameHarness harness)
        {
            this.harness = harness;
        }

        /// <summary>
        /// A new level from Create Level, its player, and the editor opened with Select.
        /// </summary>
        ScreenLevel_Template create(string name, out ScriptedInput pad, out Editor editor)
        {
            // Each call makes a new BUILDER profile and sets it as primary before the level
            // starts, so the level runs under a profile this test chose.
            ProfileManager.setPrimary(ProfileManager.create("BUILDER"));
            ScreenLevel_Template level = new ScreenLevel_Template();
            level.name = name;
            level.message("Custom Load", true);
            pad = harness.start(level);
            // Select is tapped only once exactly one player exists, and the Single call after it
            // expects exactly one Editor, so a second player or a second tap would make it throw.
            harness.stepUntil(() => level.getAll(new List<Player>()).Count == 1);
            pad.tap(harness, Input_Digital.Select);
            editor = level.getAll(new List<Editor>()).Single();
            return level;
        }

        /// <summary>
        /// Picks the n-th tool of the editor's menu.
        /// </summary>
        void tool(ScriptedInput pad, int n)
        {
            // Mod1 opens the tool menu on its first entry, each Right moves one entry, and Primary
            // picks it; n = 1 gives the platform tool and n = 2 the stamp tool in these tests.
            pad.tap(harness, Input_Digital.Mod1);
            for (int i = 0; i < n; i++)
                pad.tap(harness, Input_Digital.Right);
            pad.tap(harness, Input_Digital.Primary);
        }

        void click(ScriptedInput pad, Editor editor, Vector2 where, Input_Digital button)
        {
            // The position is set directly, and one step passes before the tap, so the editor has
            // taken in the new cell before the button acts on it.
            editor.position = where;
            harness.step();
            pad.tap(harness, button);
        }

        static Dictionary<Vector2, int> platforms(Screen screen)
        {
            // Platforms are keyed by position, and ToDictionary throws on a duplicate key, so this
            // also fails if one cell holds two platforms.
            return screen.getAll(new List<Platform>()).ToDictionary(p => p.position, p => p.id);
        }

        [Fact]
        public void PlatformToolPicksTheTileForEachCellsNeighbours()
        {
            ScriptedInput pad;
            Editor editor;
            ScreenLevel_Template level = create("Tiles", out pad, out editor);
            // The press that chooses the tool, held over the template's tile, leaves that tile.
            editor.position = new Vector2(-100, 100);
            // The Primary tap that picks the tool lands with the editor over the template's tile
            // at (-100, 100).
            tool(pad, 1);
            Assert.IsType<EditorTool_Platform>(GameHarness.field<EditorTool>(editor, "tool"));
            Assert.True(platforms(level).ContainsKey(new Vector2(-100, 100)));

            click(pad, editor, new Vector2(1500, 0), Input_Digital.Primary);
            // A tile with no neighbours gets the base id plus 0, which is 17000.
            Assert.Equal(17000, platforms(level)[new Vector2(1500, 0)]);

            // A right neighbour, then one above it: every tile is re-placed for its neighbours
            // (up 1, left 2, right 4, down 8).
            click(pad, editor, new Vector2(1600, 0), Input_Digital.Primary);
            click(pad, editor, new Vector2(1600, -100), Input_Digital.Primary);
            Dictionary<Vector2, int> tiles = platforms(level);
            // Cells are 100 px apart, and +Y is up the screen in the negative direction. (1500,0)
            // has a neighbour on its right, giving 17000+4. (1600,0) has one on its left and one
            // above at y -100, giving 17000+2+1 = 17003. (1600,-100) has one below, giving
            // 17000+8.
            Assert.Equal(17004, tiles[new Vector2(1500, 0)]);
            Assert.Equal(17003, tiles[new Vector2(1600, 0)]);
            Assert.Equal(17008, tiles[new Vector2(1600, -100)]);

            // Secondary erases a cell.
            click(pad, editor, new Vector2(1600, -100), Input_Digital.Secondary);
            Assert.False(platforms(level).ContainsKey(new Vector2(1600, -100)));

            // Primary on a filled cell empties it; held down, it acts once.
            click(pad, editor, new Vector2(1500, 0), Input_Digital.Primary);
            Assert.False(platforms(level).ContainsKey(new Vector2(1500, 0)));

            // Pressed, then held while the stick moves the editor, it paints each cell it enters.
            editor.position = new Vector2(2000, 0);
            harness.step();
            pad.hold(Input_Digital.Primary);
            pad.stick = new Vector2(1, 0);
            // The editor moves right for 26 steps with Primary held. The test checks only the
            // three cells from 2000 to 2200, so the editor only has to reach x 2200.
            harness.step(26);
            pad.stick = Vector2.Zero;
            pad.release(Input_Digital.Primary);
            // Two steps after the release let the last entered cell and the release be processed
            // before the tiles are read.
            harness.step(2);
            tiles = platforms(level);
            Assert.True(tiles.ContainsKey(new Vector2(2000, 0)) && tiles.ContainsKey(new Vector2(2100, 0)) && tiles.ContainsKey(new Vector2(2200, 0)));
        }

        [Fact]
        public void LevelMadeWithTheToolsSavesIsListedAndLoadsBack()
        {
            ScriptedInput pad;
            Editor editor;
            ScreenLevel_Template level = create("Built", out pad, out editor);
            tool(pad, 1);
            // This tile is checked later in the reloaded file, as id 17000 at (1500,0).
            click(pad, editor, new Vector2(1500, 0), Input_Digital.Primary);

            // The stamp tool's item menu, its first item, placed once.
            tool(pad, 2);
            pad.tap(harness, Input_Digital.Secondary);
            pad.tap(harness, Input_Digital.Primary);
            EditorTool_Stamp stamp = (EditorTool_Stamp)GameHarness.field<EditorTool>(editor, "tool");
            int item = GameHarness.field<Stamp>(stamp, "stamp").iditem;
            // Entities with the item's id are counted before and after the click, so the test
            // holds whatever the template already contains.
            int before = level.getAll(new List<Entity>()).Count(e => e.id == item);
            click(pad, editor, new Vector2(2000, -300), Input_Digital.Primary);
            Assert.Equal(before + 1, level.getAll(new List<Entity>()).Count(e => e.id == item));
            // The ids are sorted, so comparing them with the reloaded level does not depend on the
            // order in which entities are stored.
            List<int> made = level.toScreenState().entities.Select(e => e.id).OrderBy(i => i).ToList();

            // Start opens the editor pause; Save writes Custom Levels/Built.slv.
            pad.tap(harness, Input_Digital.Start);
            Assert.IsType<ScreenMenu_PauseEditor>(GameHarness.top());
            // Save is sent to the pause screen as a message rather than picked with the cursor,
            // and the two steps that follow give it time to write the file.
            GameHarness.top().message("Save", null);
            harness.step(2);

            ScreenGame_SelectLevel select = new ScreenGame_SelectLevel();
            harness.start(select);
            // A fresh level-select screen has to list a door whose level is named "Built", which
            // shows the saved file is found on disk.
            Assert.Contains(select.getAll(new List<Door_Level>()), d => GameHarness.field<ScreenState_Level>(d, "level").name == "Built");

            // The file is loaded back by its file name alone, and its ids must equal the snapshot
            // taken before saving.
            ScreenState back = LevelManager.loadCustomLevelState("Built.slv");
            Assert.Equal(made, back.entities.Select(e => e.id).OrderBy(i => i).ToList());
            Assert.Contains(back.entities, e => e.id == 17000 && e.position == new Vector2(1500, 0));
            Assert.Contains(back.entities, e => e.id == item);
        }

        [Fact]
        public void ItemOptionGivesEveryPlayerTheItem()
        {
            ScriptedInput pad;
            Editor editor;
            ScreenLevel_Template level = create("Armed", out pad, out editor);
            pad.tap(harness, Input_Digital.Start);
            Screen pause = GameHarness.top();
            OptionBox option = pause.getAll(new List<OptionBox>()).Single();
            MenuSelector cursor = pause.getAll(new List<MenuSelector>()).Single();

            // The cursor hands the option box control; Right steps from None to the first item.
            cursor.getControl().possess(option.getControl());
            pad.tap(harness, Input_Digital.Right);
            Assert.NotEqual(0, level.iditem);
            // An iditem of 0 means no item; item ids fall in 16900 to 16999.
            Assert.InRange(level.iditem, 16900, 16999);
            // The player's "item" field is read by name through GameHarness.field, to show that
            // choosing the option gave the item to the player as well as setting the level's
            // iditem.
            Entity_Item held = GameHarness.field<Entity_Item>(level.getAll(new List<Player>()).Single(), "item");
            Assert.Equal(level.iditem, held.id);
        }
    }
}
