/*
 * Exercises the menu screens through direct messages and scripted pad taps on the shared harness.
 * One test checks that the options sliders set the music and sound volumes and keep them when the
 * screen is opened again. The profile tests cover creating a profile, which writes a file and
 * leads to the tutorial question, backing out without writing, and choosing a saved profile and
 * pressing Play. The last test follows both answers to the tutorial question. Each test leaves the
 * game on a new top screen, and the next test loads or starts its own.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using RenvoLix;
using Xunit;

namespace Strength_In_Arms.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        GameHarness harness;

        public MenuTests(GameHarness harness)
        {
            this.harness = harness;
        }

        SliderBar slider(Screen screen, int prefab)
        {
            return screen.getAll(new List<SliderBar>()).Single(s => s.id == prefab);
        }

        [Fact]
        public void OptionsSlidersSetBothVolumesAndKeepThem()
        {
            harness.load(new ScreenMenu_Options());
            Screen options = GameHarness.top();
            // Setting val directly takes effect at once: 9410 drives MediaPlayer.Volume and 9411
            // drives SoundManager.volume.
            slider(options, 9410).val = 0.25f;
            slider(options, 9411).val = 0.4f;
            Assert.Equal(0.25f, MediaPlayer.Volume, 3);
            Assert.Equal(0.4f, SoundManager.volume, 3);

            // Stepping with the keys: the cursor takes the sound slider, Right raises it.
            ScriptedInput pad = harness.join();
            pad.tap(harness, Input_Digital.Down);
            MenuSelector cursor = options.getAll(new List<MenuSelector>()).Single();
            // This loop only ends when the cursor reaches the sound slider, so the test hangs if
            // Down can never get there.
            while (cursor.position != slider(options, 9411).position)
                pad.tap(harness, Input_Digital.Down);
            // Primary gives the slider control, holding Right for 20 steps raises it from 0.4 to
            // above 0.5, and the second Primary hands control back.
            pad.tap(harness, Input_Digital.Primary);
            pad.hold(Input_Digital.Right);
            harness.step(20);
            pad.release(Input_Digital.Right);
            pad.tap(harness, Input_Digital.Primary);
            Assert.True(SoundManager.volume > 0.5f);
            float sound = SoundManager.volume;

            // The values stay when the screen is opened again.
            harness.load(new ScreenMenu_Options());
            Assert.Equal(0.25f, slider(GameHarness.top(), 9410).val, 3);
            Assert.Equal(sound, slider(GameHarness.top(), 9411).val, 3);
            Assert.Equal(sound, SoundManager.volume, 3);
        }

        [Fact]
        public void CreatingAProfileWritesItAndAsksAboutTheTutorial()
        {
            harness.start(new ScreenMenu_MainMenu());
            ScreenMenu_ProfileCreate create = new ScreenMenu_ProfileCreate();
            Base.pushScreen(create);
            harness.step(2);
            // setText fills the name box without simulated typing.
            create.getAll(new List<InputBox>()).Single().setText("NEWHERO");
            create.message("Play", null);
            harness.step(2);

            Assert.Equal("NEWHERO", ProfileManager.primaryprofile.name);
            Assert.IsType<ScreenMenu_ProfileQTutorial>(GameHarness.top());
            // The profile file is read back with SaveFormatter to prove it was written to disk,
            // not only set as primary.
            using (Stream file = File.OpenRead("Profiles/NEWHERO.siap"))
                Assert.Equal("NEWHERO", ((SIAProfile)SaveFormatter.create().Deserialize(file)).name);

            // Back leaves without writing one.
            ScreenMenu_ProfileCreate back = new ScreenMenu_ProfileCreate();
            Base.pushScreen(back);
            harness.step(2);
            back.getAll(new List<InputBox>()).Single().setText("NOBODY");
            back.message("Back", null);
            harness.step(2);
            // The test depends on no Profiles/NOBODY.siap being left over from earlier runs.
            Assert.False(File.Exists("Profiles/NOBODY.siap"));
        }

        [Fact]
        public void ChoosingAProfileOpensItsDetailAndPlayOpensWorldSelect()
        {
            SIAProfile saved = ProfileManager.create("CHOSEN");
            harness.load(new ScreenMenu_Profile());
            Screen select = GameHarness.top();
            ScriptedInput pad = harness.join();
            MenuSelector cursor = select.getAll(new List<MenuSelector>()).Single();
            // The button is matched to the saved profile by reference, through its "profile"
            // field.
            ProfileButton chosen = select.getAll(new List<ProfileButton>()).Single(b => GameHarness.field<SIAProfile>(b, "profile") == saved);

            pad.tap(harness, Input_Digital.Right);
            // The cursor moves right one tap at a time until it is on the chosen profile's button,
            // and it never stops if that button is out of reach.
            while (cursor.position != chosen.position)
                pad.tap(harness, Input_Digital.Right);
            pad.tap(harness, Input_Digital.Primary);
            Screen detail = GameHarness.top();
            Assert.IsType<ScreenMenu_ProfileDetail>(detail);

            detail.message("Play", null);
            harness.step(2);
            // Play makes the chosen profile primary, the same object, before world select opens.
            Assert.Same(saved, ProfileManager.primaryprofile);
            Assert.IsType<ScreenGame_SelectWorld>(GameHarness.top());
        }

        [Fact]
        public void TutorialQuestionYesPlaysTheTutorialAndNoOpensWorldSelect()
        {
            // A primary profile is set before the question screen is started.
            ProfileManager.setPrimary(ProfileManager.create("PUPIL"));
            harness.start(new ScreenMenu_ProfileQTutorial());
            GameHarness.top().message("Yes", null);
            harness.step(2);
            Assert.IsType<ScreenLevel_Tutorial>(GameHarness.top());

            // A fresh question screen is started so that the No answer is tested from the same
            // starting point as Yes.
            harness.start(new ScreenMenu_ProfileQTutorial());
            GameHarness.top().message("No", null);
            harness.step(2);
            Assert.IsType<ScreenGame_SelectWorld>(GameHarness.top());
        }
    }
}
