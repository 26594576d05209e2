using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using RenvoLix;
using Xunit;

namespace Strength_In_Arms.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        GameHarness harness;

        public StartTests(GameHarness harness)
        {
            this.harness = harness;
        }

        [Fact]
        public void SplashesTitleAndMainMenu()
        {
            harness.load(new ScreenMenu_SplashHex());
            Assert.IsType<ScreenMenu_SplashHex>(GameHarness.top());

            // The first splash ends with its video.
            harness.stepUntil(() => GameHarness.top() is ScreenMenu_SplashFarseer);

            // Start skips the second one, and the title clears the user that pressed it.
            ScriptedInput pad = harness.join();
            harness.step(2);
            Assert.IsType<ScreenMenu_Title>(GameHarness.top());
            Assert.Equal(0, GameHarness.users().count);

            // Before anyone joins, the title is drawn through one camera covering the window.
            RenvoLix.Viewport view = GameHarness.field<CameraManager>(GameHarness.top(), "cameramanager").Single().getViewport();
            Assert.Equal(Base.getWindowSize(), view.s_size);
            Assert.Equal(Vector2.Zero, view.s_position);

            // On the title, Start joins the first user, the loading indicator shows, the menu
            // opens with the menu music.
            pad.tap(harness, Input_Digital.Start);
            harness.stepUntil(() => GameHarness.top() is ScreenMenu_MainMenu);
            Assert.Equal(1, GameHarness.users().count);
            Assert.Equal("Menu", MediaPlayer.Queue.ActiveSong.Name);
        }

        [Fact]
        public void CursorMovesBetweenButtonsAndExitEndsTheGame()
        {
            ScriptedInput pad = harness.start(new ScreenMenu_MainMenu());
            Screen menu = GameHarness.top();
            MenuSelector cursor = menu.getAll(new List<MenuSelector>()).Single();

            // From the cursor at the centre, down steps Options, Credits, Exit.
            pad.tap(harness, Input_Digital.Down);
            pad.tap(harness, Input_Digital.Down);
            Assert.Equal(new Vector2(0, 160), cursor.position);
            pad.tap(harness, Input_Digital.Down);
            pad.tap(harness, Input_Digital.Down);
            Assert.Equal(new Vector2(0, 260), cursor.position);
            pad.tap(harness, Input_Digital.Up);
            pad.tap(harness, Input_Digital.Down);

            pad.hold(Input_Digital.Primary);
            bool exit = harness.step(2);
            pad.release(Input_Digital.Primary);
            Assert.True(exit);
            Assert.Same(menu, GameHarness.top());
        }
    }
}
