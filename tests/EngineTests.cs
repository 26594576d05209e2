/*
 * Checks the engine's data loaders and camera layout without playing a level. The prefab tests
 * cover segments merged down a chain of references, a class picked from a prefab, absent segments
 * and unknown ids, and packs cut to an id range. Other tests read entries from the sound list and
 * vertex sheets, and check that numbers with dot decimals parse under a culture whose decimal
 * separator is a comma. The last test adds and removes users on a bare Screen and reads the
 * viewports its CameraManager hands out.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework;
using RenvoLix;
using Xunit;

namespace Strength_In_Arms.Tests
{
    [Collection("Game")]
    public class EngineTests
    {
        GameHarness harness;

        public EngineTests(GameHarness harness)
        {
            this.harness = harness;
        }

        [Fact]
        public void PrefabWithReferenceMergesAndCreatesItsClass()
        {
            // 9592 refers to 9593, which refers to 9310: the caption and message are its own,
            // the sprite and sounds come down the chain.
            string[] visual = PrefabManager.getPrefab(9592, "VISUAL");
            // These values come from prefab 9310 at the end of the reference chain, so a break
            // anywhere in the chain changes them.
            Assert.Equal(new[] { "3", "Play", "0.5,0.5", "1,1" }, visual);
            Assert.Equal(new[] { "1|2" }, PrefabManager.getPrefab(9592, "SOUNDS"));
            // The third field of BASE is a vector in "x,y" form, parsed with the same helper the
            // game uses.
            Assert.Equal(new Vector2(90, 34), Helper.parseV2(PrefabManager.getPrefab(9592, "BASE")[2]));

            // loadEntity is given the top screen, so a main menu is loaded first to be that
            // screen.
            harness.load(new ScreenMenu_MainMenu());
            Entity button = PrefabManager.loadEntity(GameHarness.top(), null, 9592);
            Assert.IsType<SIAButton>(button);
            Assert.Equal(9592, button.id);
        }

        [Fact]
        public void DataNumbersReadWithDotDecimalsUnderACommaCulture()
        {
            // The culture is built from a clone, because InvariantCulture itself is read-only.
            // With "," as the decimal separator and "." as the group separator, any
            // culture-sensitive parse of "0.001" would misread it.
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = comma;
            // The try/finally puts the thread's culture back even when an assert fails, so later
            // tests on the same thread don't parse under the comma culture.
            try
            {
                // The hoverstick's animation: "Default;0.001;".
                Ec_Animation animation = new Ec_Animation(new Screen(), 6930, null);
                Assert.Equal(0.001f, GameHarness.field<Dictionary<string, AnimationInstance>>(animation, "animations")["Default"].speed);
                // Callback times in an animation are separated by a backslash.
                Assert.Equal(new[] { 0.25f, 0.75f }, new AnimationInstance(1, "0.25\\0.75").callbacks);
                Assert.Equal(new Vector2(0.5f, 1.2f), Helper.parseV2("0.5,1.2"));
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void AbsentSegmentIsNullAndUnknownPrefabThrows()
        {
            Assert.Null(PrefabManager.getPrefab(9592, "PHYSICS"));
            // An absent segment on a known prefab gives null, while a prefab id that does not
            // exist throws.
            Assert.Throws<KeyNotFoundException>(() => PrefabManager.getPrefab(1, "BASE"));
        }

        [Fact]
        public void PacksAreCutToTheIdRange()
        {
            Pack[] packs = PrefabManager.getPacks(9591, 9598);
            Prefab[] prefabs = packs.SelectMany(p => p.getPrefabs()).ToArray();
            // The range is inclusive: 9591 to 9598 is 8 ids, so exactly those prefabs must come
            // back, none missing and none extra.
            Assert.Equal(Enumerable.Range(9591, 8), prefabs.Select(p => p.getId()).OrderBy(i => i));
            // A range that holds no prefab gives an empty result rather than throwing.
            Assert.Empty(PrefabManager.getPacks(-10, -1));
        }

        [Fact]
        public void SoundListEntriesAreRead()
        {
            Microsoft.Xna.Framework.Audio.SoundEffectInstance chime = SoundManager.getSound(4);
            Assert.NotNull(chime);
            // Each call gives a new instance, so two plays of one sound don't share playback
            // state.
            Assert.NotSame(chime, SoundManager.getSound(4));
            Assert.Throws<KeyNotFoundException>(() => SoundManager.getSound(999));
        }

        [Fact]
        public void VertexSheetEntriesAreReadPerAnimationAndFacing()
        {
            // The arm sheet: its own poses for Attack, the "*" pose for an animation it lacks.
            VertexSheet arm = VertexManager.getVertex(6040);
            // Vertex 3 is mirrored by facing: (-1,0) facing left and (1,0) facing right.
            Assert.Equal(new Vector2(-1, 0), arm.getVertexFrame("Attack", 0.5f, Direction.Left)[3]);
            Assert.Equal(new Vector2(1, 0), arm.getVertexFrame("Attack", 0.5f, Direction.Right)[3]);
            // "Idle-RunJump" is not in the arm sheet, so it falls back to the "*" pose. Here that
            // pose gives the same frame at time 0.9 as at time 0.
            Assert.Equal(arm.getVertexFrame("*", 0, Direction.Right), arm.getVertexFrame("Idle-RunJump", 0.9f, Direction.Right));
            Assert.Equal(6, VertexManager.getVertex(6000).getVertexFrame("Run", 0, Direction.Left).Length);
        }

        [Fact]
        public void TwoUsersSplitTheWindowBetweenTwoCameras()
        {
            Screen screen = new Screen();
            screen.spawnid = 0;
            screen.userAdded(new User(0, new ScriptedInput()));
            screen.userAdded(new User(1, new ScriptedInput()));
            CameraManager cameras = GameHarness.field<CameraManager>(screen, "cameramanager");

            Vector2 window = Base.getWindowSize();
            List<RenvoLix.Viewport> views = cameras.Select(c => c.getViewport()).ToList();
            Assert.Equal(2, views.Count);
            // Widths are cut to whole pixels; for example, a 1280×720 window gives two 640×720
            // views, the second starting at x 640.
            Assert.Equal(new Vector2((int)(window.X / 2), (int)window.Y), views[0].s_size);
            Assert.Equal(Vector2.Zero, views[0].s_position);
            Assert.Equal(new Vector2((int)(window.X / 2), 0), views[1].s_position);

            // Removing the first user moves the second camera into its slot, alone in the window.
            screen.userRemoved(new User(0, null));
            Assert.Single(cameras);
            Assert.Equal(new Vector2((int)window.X, (int)window.Y), cameras.First().getViewport().s_size);

            // A spawn that can't be controlled (a text) still keeps each user's slot.
            Screen still = new Screen();
            still.spawnid = 9511;
            still.userAdded(new User(0, new ScriptedInput()));
            still.userAdded(new User(1, new ScriptedInput()));
            // This test has no assert: it passes when sending input to a user whose spawn can't be
            // controlled does not throw.
            still.sendInput(1, new InputState());
        }
    }
}
