using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenvoLix;
using Xunit;

namespace Strength_In_Arms.Tests
{
    /// <summary>
    /// One running game for all tests: the game's own Main, started on a copy of its build
    /// output's Worlds/, so that profiles and custom levels are written beside the tests.
    /// Frames are stepped by the tests; input comes from scripted devices.
    /// </summary>
    public class GameHarness : IDisposable
    {
        public readonly Main game;
        public readonly string folder;
        SpriteBatch spritebatch;

        public GameHarness()
        {
            string output = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "003_StrengthInArms", "bin",
                new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, new DirectoryInfo(AppContext.BaseDirectory).Name));
            // Content is found next to the program (TitleContainer), lists from the working
            // folder: both are this test's output folder, with fresh Worlds/, Profiles/ and
            // Custom Levels/.
            folder = AppContext.BaseDirectory;
            foreach (string data in new[] { "Worlds", "Profiles", "Custom Levels" })
                if (Directory.Exists(Path.Combine(folder, data)))
                    Directory.Delete(Path.Combine(folder, data), true);
            copy(Path.Combine(output, "Worlds"), Path.Combine(folder, "Worlds"));
            Directory.CreateDirectory(Path.Combine(folder, "Custom Levels"));
            // Files the game can't read, which it must leave out: an empty profile and world,
            // and a second world with the same number.
            Directory.CreateDirectory(Path.Combine(folder, "Profiles"));
            File.WriteAllBytes(Path.Combine(folder, "Profiles", "Broken.siap"), new byte[0]);
            File.WriteAllBytes(Path.Combine(folder, "Worlds", "Broken.world"), new byte[0]);
            File.Copy(Path.Combine(folder, "Worlds", "W1.world"), Path.Combine(folder, "Worlds", "Copy.world"));
            Directory.SetCurrentDirectory(folder);
            // Screens named in level files are made from the entry assembly, which is the game's.
            Assembly.SetEntryAssembly(typeof(Main).Assembly);

            game = new Main();
            game.RunOneFrame();
            spritebatch = new SpriteBatch(game.GraphicsDevice);
        }

        static void copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string directory in Directory.GetDirectories(from))
                copy(directory, Path.Combine(to, Path.GetFileName(directory)));
        }

        /// <summary>
        /// Runs frames of 16 ms through the engine as Main does, drawing each.
        /// </summary>
        public bool step(int frames = 1)
        {
            bool exit = false;
            for (int i = 0; i < frames; i++)
            {
                exit |= Base.update(16);
                Base.draw(spritebatch);
            }
            return exit;
        }

        /// <summary>
        /// Steps frames until the condition holds, failing after the time limit.
        /// </summary>
        public void stepUntil(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                step();
                Thread.Sleep(1);
            }
        }

        static object field(string name)
        {
            return typeof(Base).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public static Screen top()
        {
            return ((BufferedStack<Screen>)field("screens")).peek();
        }

        public static BufferedList<User> users()
        {
            return (BufferedList<User>)field("users");
        }

        /// <summary>
        /// Starts a screen with no users, as the title screen does.
        /// </summary>
        public void load(Screen screen)
        {
            leave();
            Base.loadScreen(screen);
            step(2);
        }

        /// <summary>
        /// Starts a screen with a user already in it, as every game screen is entered.
        /// </summary>
        public ScriptedInput start(Screen screen)
        {
            leave();
            Base.loadScreen(screen);
            return join();
        }

        /// <summary>
        /// Loads a shipped level as level detail's Play does, for a new profile that has seen the
        /// world's intro, and joins a player in it.
        /// </summary>
        public ScreenGame_Level play(string file, string profile, out ScriptedInput pad)
        {
            ProfileManager.setPrimary(ProfileManager.create(profile));
            ProfileManager.primaryprofile.levelCompleted(1, 0);
            ScreenGame_Level level = (ScreenGame_Level)LevelManager.loadFromState(LevelManager.loadLevelState(file));
            pad = start(level);
            stepUntil(() => level.getAll(new List<Player>()).Count == 1);
            return level;
        }

        /// <summary>
        /// Every user leaves, the last to join first.
        /// </summary>
        void leave()
        {
            foreach (User user in users().OrderByDescending(u => u.id).ToList())
                Base.removeUser(user);
        }

        /// <summary>
        /// Plugs a scripted device in; pressing its Start joins it as a user.
        /// </summary>
        public ScriptedInput plug()
        {
            ScriptedInput input = new ScriptedInput();
            ((BufferedList<Input>)field("inputinactive")).add(input);
            return input;
        }

        public ScriptedInput join()
        {
            ScriptedInput input = plug();
            input.tap(this, Input_Digital.Start);
            return input;
        }

        public static T field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (info != null)
                    return (T)info.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        public void Dispose()
        {
            game.Dispose();
        }
    }

    /// <summary>
    /// A device whose buttons, stick and pointer are set by the test, read like a pad.
    /// </summary>
    public class ScriptedInput : Input
    {
        HashSet<Input_Digital> held = new HashSet<Input_Digital>();
        public Vector2 stick, aim, point;

        public ScriptedInput()
        {
            pointmode = PointMode.Scroll;
        }

        public override void update()
        {
            foreach (Input_Digital button in Enum.GetValues(typeof(Input_Digital)))
                input.setDigitalState(button, held.Contains(button));
            input.setAnalogState(Input_Analog.PrimaryX, stick.X);
            input.setAnalogState(Input_Analog.PrimaryY, stick.Y);
            input.setAnalogState(Input_Analog.SecondaryX, aim.X);
            input.setAnalogState(Input_Analog.SecondaryY, aim.Y);
            input.setPoint(point);
        }

        public void hold(Input_Digital button) { held.Add(button); }
        public void release(Input_Digital button) { held.Remove(button); }

        public void tap(GameHarness harness, Input_Digital button)
        {
            hold(button);
            harness.step(2);
            release(button);
            harness.step(2);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameHarness>
    {
    }
}
