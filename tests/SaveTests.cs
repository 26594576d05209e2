/*
 * Checks that a level state survives a save and load through LevelManager, including vectors and
 * each entity's extra data, and that a level naming a foreign type loads as null. A second test
 * checks that the game's startup scan left out the unreadable profile and world files placed in
 * its folders. Both tests use the shared "Game" collection fixture.
 */
using System.IO;
using Microsoft.Xna.Framework;
using RenvoLix;
using Xunit;

namespace Strength_In_Arms.Tests
{
    /// <summary>
    /// Test classes in the same xUnit collection share one GameHarness and never run in parallel
    /// with each other.
    /// </summary>
    [Collection("Game")]
    public class SaveTests
    {
        /// <summary>
        /// Asking for the fixture makes xUnit create it before any test here runs; it isn't kept.
        /// </summary>
        public SaveTests(GameHarness harness)
        {
        }

        [Fact]
        public void LevelStateWithVectorsAndExtrasSavesAndLoadsBack()
        {
            ScreenState_Level level = new ScreenState_Level();
            level.baseclass = "Strength_In_Arms.ScreenGame_Level";
            level.name = "Round Trip";
            level.bounds = new Vector2(2400, 1000);
            level.spawnpoint = new Vector2(-1100.5f, 300);
            level.world = 1;
            level.level = 2;
            // Three entities cover the extra cases: none, one string, and one Vector2 array cast
            // to object so it arrives whole as extra[0].
            level.entities = new EntityState[] {
                new EntityState(3410, new Vector2(-50, 450)),
                new EntityState(4252, new Vector2(10, 20), "Base/Levels/W1L1.slv"),
                new EntityState(3500, new Vector2(0, 0), (object)new Vector2[] { new Vector2(1, 2), new Vector2(-3, 4.25f) })
            };

            LevelManager.saveLevelState("Round Trip", level);
            // It is saved under "Round Trip" and read back as "Round Trip.slv", so saving adds the
            // extension.
            ScreenState_Level back = (ScreenState_Level)LevelManager.loadCustomLevelState("Round Trip.slv");

            Assert.Equal("Round Trip", back.name);
            Assert.Equal(level.bounds, back.bounds);
            Assert.Equal(level.spawnpoint, back.spawnpoint);
            Assert.Equal(2, back.level);
            Assert.Equal(3, back.entities.Length);
            Assert.Equal(new Vector2(-50, 450), back.entities[0].position);
            Assert.Null(back.entities[0].extra);
            Assert.Equal("Base/Levels/W1L1.slv", back.entities[1].extra[0]);
            // Assert.Equal on arrays compares element by element, so order and exact float values
            // both count.
            Assert.Equal(new[] { new Vector2(1, 2), new Vector2(-3, 4.25f) }, (Vector2[])back.entities[2].extra[0]);

            // A level that names a type saves aren't made of is not built: it reads as no level.
            level.entities[1].extra[0] = new System.Version(1, 2);
            LevelManager.saveLevelState("Foreign", level);
            // The rejected level gives null rather than throwing.
            Assert.Null(LevelManager.loadCustomLevelState("Foreign.slv"));
            // The save was written to the Custom Levels folder with .slv added, and it is removed
            // here.
            File.Delete("Custom Levels/Foreign.slv");
        }

        [Fact]
        public void UnreadableWorldAndProfileFilesAreLeftOut()
        {
            // The game started with an empty profile, an empty world and a second world 1 in its
            // folders (see GameHarness).
            Assert.DoesNotContain(null, ProfileManager.profiles);
            // Of the three world files, only one is listed, and it has world 1.
            Assert.Equal(1, Assert.Single(WorldManager.getWorlds()).world);
        }
    }
}
