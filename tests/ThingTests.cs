/*
 * Plays real levels through the shared GameHarness and checks creatures, spikes, beams, items and
 * the boss frame by frame. play loads a level with the "THINGS" input script, runs 90 frames, and
 * returns the level's one Player. The tests then change entities directly or hold buttons on the
 * ScriptedInput pad, and advance the game with step or stepUntil. Private fields such as health
 * are read by name through GameHarness.field.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using RenvoLix;
using Xunit;

namespace Strength_In_Arms.Tests
{
    [Collection("Game")]
    public class ThingTests
    {
        GameHarness harness;

        public ThingTests(GameHarness harness)
        {
            this.harness = harness;
        }

        ScreenGame_Level play(string file, out ScriptedInput pad, out Player hero)
        {
            ScreenGame_Level level = harness.play(file, "THINGS", out pad);
            harness.step(90);
            // Single throws if the level holds no Player or more than one.
            hero = level.getAll(new List<Player>()).Single();
            return level;
        }

        [Fact]
        public void CreatureHitLowersHealthAndKillsAtZero()
        {
            ScriptedInput pad;
            Player hero;
            ScreenGame_Level level = play("Base/Levels/W1L1.slv", out pad, out hero);
            Squirrel squirrel = level.getAll(new List<Squirrel>()).First();

            // A squirrel takes every hit ten times over.
            squirrel.hit(0.04f, 0, Vector2.UnitX, HitEffect.None);
            // A 0.04 hit taken tenfold removes 0.4. The last argument compares to three decimal
            // places.
            Assert.Equal(0.6f, GameHarness.field<float>(squirrel, "health"), 3);
            // Hits while it flinches are ignored.
            squirrel.hit(0.04f, 0, Vector2.UnitX, HitEffect.None);
            Assert.Equal(0.6f, GameHarness.field<float>(squirrel, "health"), 3);

            // Hits every frame until health reaches zero. Hits during each flinch are ignored, so
            // this takes several frames.
            harness.stepUntil(() => { squirrel.hit(0.06f, 0, Vector2.UnitX, HitEffect.None); return GameHarness.field<float>(squirrel, "health") <= 0; });
            // A dead squirrel is later dropped from the level's entity list.
            harness.stepUntil(() => !level.getAll(new List<Squirrel>()).Contains(squirrel));
        }

        [Fact]
        public void SpikesHurtThePlayer()
        {
            ScriptedInput pad;
            Player hero;
            ScreenGame_Level level = play("Base/Levels/W1L1.slv", out pad, out hero);
            Vector2 ground = hero.position;
            // The spikes go 400 to the right of where the hero stands, and the hero is moved 200
            // above them so it falls onto them.
            level.addEntity<Spikes>(5000, ground + new Vector2(400, 0));
            hero.position = ground + new Vector2(400, -200);
            // Any health below the full 1 counts as damage.
            harness.stepUntil(() => GameHarness.field<float>(hero, "health") < 1);
        }

        [Fact]
        public void GrabbedBeamHoldsThePlayer()
        {
            ScriptedInput pad;
            Player hero;
            ScreenGame_Level level = play("Base/Levels/W1L1.slv", out pad, out hero);
            Vector2 start = hero.position;
            Beam beam = level.addEntity<Beam>(5040, start + new Vector2(0, -100));

            pad.aim = new Vector2(0, -1);
            pad.hold(Input_Digital.Act2);
            // Aiming up at the beam 100 overhead while holding Act2 goes on until either arm
            // reports Grabbed.
            harness.stepUntil(() => new[] { GameHarness.field<Arm>(hero, "left"), GameHarness.field<Arm>(hero, "right") }.Any(a => a.state == Arm.ArmState.Grabbed), 3000);

            // Held, it can't walk away from the beam; let go, it can.
            pad.hold(Input_Digital.Right);
            harness.step(90);
            // While grabbed, 90 frames of walking right leave the hero within 260 of the beam.
            Assert.InRange(Vector2.Distance(hero.position, beam.position), 0, 260);
            pad.release(Input_Digital.Act2);
            // Right stays held while Act2 is released and Act1 tapped, so the next 90 frames can
            // carry the hero beyond 260.
            pad.tap(harness, Input_Digital.Act1);
            harness.step(90);
            pad.release(Input_Digital.Right);
            Assert.True(Vector2.Distance(hero.position, beam.position) > 260);
        }

        [Fact]
        public void GivenItemIsUsedOnItsButton()
        {
            ScriptedInput pad;
            Player hero;
            ScreenGame_Level level = play("Base/Levels/W1L1.slv", out pad, out hero);
            hero.giveItem(6940);

            // The hourglass slows the level while its button is held.
            pad.hold(Input_Digital.Mod1);
            harness.step(3);
            // Three frames give the held button time to be read. timeflow is then exactly 0.2, and
            // back to 1 three frames after release.
            Assert.Equal(0.2f, level.timeflow);
            pad.release(Input_Digital.Mod1);
            harness.step(3);
            Assert.Equal(1f, level.timeflow);
        }

        [Fact]
        public void HoverstickStopsTheFallWithoutLiftingThePlayer()
        {
            ScriptedInput pad;
            Player hero;
            ScreenGame_Level level = play("Base/Levels/W1L1.slv", out pad, out hero);
            hero.giveItem(6930);
            // Y grows downward here: the hero is lifted 600, and after 20 frames the positive Y
            // velocity shows it falling.
            hero.position -= new Vector2(0, 600);
            harness.step(20);
            float fall = hero.body.LinearVelocity.Y;
            Assert.True(fall > 0);

            pad.hold(Input_Digital.Mod1);
            for (int i = 0; i < 5; i++)
            {
                harness.step();
                // In each of five frames the hero is not rising, and it falls at most half as fast
                // as before.
                Assert.InRange(hero.body.LinearVelocity.Y, 0, fall / 2);
            }
            pad.release(Input_Digital.Mod1);
        }

        [Fact]
        public void BossDeathWinsTheLevelAndOpensTheEnding()
        {
            ScriptedInput pad;
            Player hero;
            ScreenGame_Level level = play("Base/Levels/W1L3.slv", out pad, out hero);
            Mechacroc croc = level.getAll(new List<Mechacroc>()).Single();
            // The weak point is read from the croc's private field "w".
            MCWeakpoint weakpoint = GameHarness.field<MCWeakpoint>(croc, "w");

            // A hit at the weak point wakes it, with its music.
            weakpoint.hit(0.3f, 0, Vector2.Zero, HitEffect.None);
            // MediaPlayer.Queue.ActiveSong is the song XNA is playing now.
            Assert.Equal("Boss", MediaPlayer.Queue.ActiveSong.Name);
            harness.stepUntil(() => { weakpoint.hit(0.3f, 0, Vector2.Zero, HitEffect.None); return GameHarness.field<float>(croc, "health") <= 0; });
            harness.stepUntil(() => GameHarness.top() is ScreenMenu_Victory);

            // Sends the victory menu's item message directly, as if it had been chosen.
            GameHarness.top().message("Return To Overworld", null);
            harness.step(2);
            Assert.IsType<ScreenMenu_Ending>(GameHarness.top());
            // The primary profile now records world 1, level 3 as complete.
            Assert.True(ProfileManager.primaryprofile.isLevelComplete(1, 3));
            // The ending's video ends and the world opens.
            harness.stepUntil(() => GameHarness.top() is ScreenGame_World);
        }
    }
}
