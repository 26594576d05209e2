/*
 * Builds screens from saved states and reads and writes those states. A screen is created by
 * instantiating, from the entry assembly, the class named in the state's baseclass. Built-in
 * levels are read from the Worlds folder with the shared BinaryFormatter, custom levels are read
 * from the Custom Levels folder through SaveFormatter.read, and saves always go to Custom Levels
 * with an .slv extension.
 */
using System;
using System.Linq;

using System.Reflection;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace RenvoLix {
    /// <summary>
    /// Helper static used to manage the loading of screens, the instantiation of classes from strings and saving and 
    /// loading levels and world states.
    /// </summary>
    public static class LevelManager {
        public static Screen loadFromState(ScreenState state, string message = "", object arg = null) {
            Assembly assembly = Assembly.GetEntryAssembly();
            // CreateInstance needs the full type name and a public parameterless constructor. It
            // returns null when the type is not found, and the next line then throws.
            Screen screen = (Screen)assembly.CreateInstance(state.baseclass);
            // The message is delivered before load, so the screen has it while loading.
            screen.message(message, arg);
            screen.load(state);
            return screen;
        }

        /// <summary>
        /// A custom level may come from anyone: a file that can't be read as a level gives null.
        /// </summary>
        public static ScreenState loadCustomLevelState(string filename) {
            using Stream stream = File.Open(getCustomLevelDirectory() + filename, FileMode.Open);

            // The as cast turns anything that is not a ScreenState into null.
            ScreenState state = SaveFormatter.read(stream) as ScreenState;
            stream.Close();

            return state; 
        }

        public static ScreenState loadLevelState(string filename) {
            using Stream stream = File.Open(getLevelDirectory() + filename, FileMode.Open);

            BinaryFormatter formatter = SaveFormatter.create();
            ScreenState state = (ScreenState)formatter.Deserialize(stream);
            stream.Close();

            return state;
        }

        public static void saveLevelState(string filename, ScreenState state) {
            if (filename.Equals("")) {
                // An empty name is replaced by the current time formatted
                // day-month-year-hour-minute-second, with a 12-hour clock.
                filename = DateTime.Now.ToString("dd-MM-yy-hh-mm-ss");
            }

            // FileMode.Create overwrites a file that already has the same name.
            Stream stream = File.Open(getCustomLevelDirectory() + filename + ".slv", FileMode.Create);

            BinaryFormatter formatter = SaveFormatter.create();
            formatter.Serialize(stream, state);
            stream.Close();
        }

        public static string getLevelDirectory() {
            return "Worlds/";
        }

        public static string getCustomLevelDirectory() {
            return "Custom Levels/";
        }
    }
}
