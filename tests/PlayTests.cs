/*
 * Plays shipped level W1L1 through the harness with scripted input and checks the results in the
 * world. The tests cover settling on a platform, walking and jumping, reaching the endpoint,
 * falling out of the level, drawing without an ambient shader, door locking on the overworld, and
 * split-screen cameras. harness.play loads the level under a new named profile and returns the
 * first user's pad. Some tests set a player's lives or position directly, to reach an end state
 * without playing up to it.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenvoLix;
using Xunit;

namespace Strength_In_Arms.Tests
{
    [Collection("Game")]
    public class PlayTests
    {
        GameHarness harness;

        public PlayTests(GameHarness harness)
        {
            this.harness = harness;
        }

        static Player player(Screen screen)
        {
            return screen.getAll(new List<Player>()).Single();
        }

        [Fact]
        public void PlayerComesToRestOnAPlatformAndJumpsOff()
        {
            ScriptedInput pad;
            // The profile name is unique to each test, so records such as completed levels don't
            // carry over between tests.
            ScreenGame_Level level = harness.play("Base/Levels/W1L1.slv", "RESTER", out pad);
            Player hero = player(level);
            // 120 steps let the player fall and settle. Over 30 more steps the player then has to
            // stay within half a pixel vertically, with vertical speed near zero.
            harness.step(120);
            Vector2 rest = hero.position;
            harness.step(30);
            Assert.InRange(hero.position.Y - rest.Y, -0.5f, 0.5f);
            Assert.InRange(hero.body.LinearVelocity.Y, -0.01f, 0.01f);

            // Both the stick and the Right button are held for 30 steps, and the player must move
            // more than 20 px right of where it rested.
            pad.stick = Vector2.UnitX;
            pad.hold(Input_Digital.Right);
            harness.step(30);
            pad.release(Input_Digital.Right);
            Assert.True(hero.position.X > rest.X + 20);

            pad.tap(harness, Input_Digital.Act1);
            harness.step(10);
            // +Y is down, so a jump shows as Y falling more than 20 below the resting Y.
            Assert.True(hero.position.Y < rest.Y - 20);
        }

        [Fact]
        public void EndpointBringsVictoryAndConfirmingRecordsTheLevelOnTheLastLife()
        {
            ScriptedInput pad;
            ScreenGame_Level level = harness.play("Base/Levels/W1L1.slv", "WINNER", out pad);
            Endpoint end = level.getAll(new List<Endpoint>()).Single();
            // Lives are set to 0 before the player is placed on the endpoint. Victory on the last
            // life must not mark the level complete until the menu choice is made.
            player(level).lives = 0;
            player(level).position = end.position;
            harness.stepUntil(() => GameHarness.top() is ScreenMenu_Victory);
            Assert.False(ProfileManager.primaryprofile.isLevelComplete(1, 1));

            // Closing the level on its last life is no defeat.
            GameHarness.top().message("Return To Overworld", null);
            // Four steps let the victory menu record the level and switch to the overworld.
            harness.step(4);
            Assert.True(ProfileManager.primaryprofile.isLevelComplete(1, 1));
            Assert.IsType<ScreenGame_World>(GameHarness.top());
        }

        [Fact]
        public void LosingTheLastLifeBringsDefeat()
        {
            ScriptedInput pad;
            ScreenGame_Level level = harness.play("Base/Levels/W1L1.slv", "LOSER", out pad);
            Player hero = player(level);
            Assert.Equal(3, hero.lives);

            // A fall below the level costs a life and respawns; with none left it is Defeat.
            hero.position = new Vector2(hero.position.X, level.bounds.Y);
            // A respawn brings a new Player object, so the wait is for exactly one player that is
            // not the old one.
            harness.stepUntil(() => level.getAll(new List<Player>()).Count == 1 && player(level) != hero);
            Assert.Equal(2, player(level).lives);
            player(level).lives = 0;
            player(level).position = new Vector2(hero.position.X, level.bounds.Y);
            harness.stepUntil(() => GameHarness.top() is ScreenMenu_Defeat);
        }

        [Fact]
        public void LevelWithNoAmbientShaderIsStillDrawn()
        {
            ProfileManager.setPrimary(ProfileManager.create("PLAIN"));
            ScreenState_Level state = (ScreenState_Level)LevelManager.loadLevelState("Base/Levels/W1L1.slv");
            // ideffect -1 means the level has no ambient effect.
            state.ideffect = -1;
            ScreenGame_Level level = (ScreenGame_Level)LevelManager.loadFromState(state);
            harness.start(level);
            harness.step(30);

            // Drawn on its own over black, the level shows its play area below the HUD.
            GraphicsDevice device = harness.game.GraphicsDevice;
            Vector2 window = Base.getWindowSize();
            using (RenderTarget2D target = new RenderTarget2D(device, (int)window.X, (int)window.Y))
            using (SpriteBatch batch = new SpriteBatch(device))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                level.drawSelf(batch);
                device.SetRenderTarget(null);
                Color[] pixels = new Color[target.Width * target.Height];
                target.GetData(pixels);
                // Rows above the play area's top edge hold the HUD and are skipped; at least one
                // pixel below must differ from the black clear colour.
                Assert.Contains(pixels.Skip((int)level.getScreenWindowPosition().Y * target.Width), p => p != Color.Black);
            }
        }

        [Fact]
        public void SecondLevelDoorIsLockedUntilTheFirstIsWon()
        {
            ProfileManager.setPrimary(ProfileManager.create("OPENER"));
            // Doors are keyed by level number, and door n opens once level n-1 of world 1 is
            // complete. With (1,0) complete, door 1 is open and door 2 is locked; completing (1,1)
            // opens door 2 but not door 3.
            ProfileManager.primaryprofile.levelCompleted(1, 0);
            ScreenGame_World world = new ScreenGame_World();
            world.load(WorldManager.loadOverworld(1));
            harness.start(world);
            Dictionary<int, Door_Level> doors = world.getAll(new List<Door_Level>())
                .ToDictionary(d => GameHarness.field<ScreenState_Level>(d, "level").level);

            Assert.False(doors[1].isLocked());
            Assert.True(doors[2].isLocked());
            ProfileManager.primaryprofile.levelCompleted(1, 1);
            Assert.False(doors[2].isLocked());
            Assert.True(doors[3].isLocked());
        }

        [Fact]
        public void SecondUserGetsASecondPlayerAndCamera()
        {
            ScriptedInput pad;
            ScreenGame_Level level = harness.play("Base/Levels/W1L1.slv", "PAIR", out pad);
            harness.join();
            harness.stepUntil(() => level.getAll(new List<Player>()).Count == 2);

            // Empty camera slots are null and are filtered out before counting.
            List<Camera> cameras = GameHarness.field<CameraManager>(level, "cameramanager").Where(c => c != null).ToList();
            Assert.Equal(2, cameras.Count);
            Assert.Equal(cameras[0].getViewport().s_size, cameras[1].getViewport().s_size);
            // The 0 passed as precision means each camera must be half the window width when
            // rounded to a whole number.
            Assert.Equal(level.getScreenWindowSize().X / 2, cameras[0].getViewport().s_size.X, 0);

            // A third joins and the second leaves: the third moves into the second's slot, play
            // goes on, and the next to join gets the free id.
            harness.join();
            harness.stepUntil(() => level.getAll(new List<Player>()).Count == 3);
            GameHarness.users().get(1).disconnect();
            harness.step(2);
            harness.join();
            // User 2 keeps its id after user 1 disconnects, so the next join takes the free id 1,
            // giving 0, 1 and 2.
            Assert.Equal(new[] { 0, 1, 2 }, GameHarness.users().Select(u => u.id));
        }
    }
}
