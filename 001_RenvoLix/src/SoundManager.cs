/*
 * Loads every sound effect listed in the .sar files the first time the class is touched, and hands
 * the sounds out by numeric id. A caller gets either a volume-adjusted instance it controls or
 * fire-and-forget playback. All loading happens in the static constructor, so a bad line or
 * missing asset surfaces as a TypeInitializationException on first use.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;

namespace RenvoLix
{
    /// <summary>
    /// Reads every *.sar file under Worlds/ once: "id:path" entries, each a sound effect loaded
    /// through the content pipeline, as MusicManager does for songs.
    /// </summary>
    public static class SoundManager
    {
        public static float volume = 1.0f;

        static Dictionary<int, SoundEffect> sounds;

        static SoundManager()
        {
            sounds = new Dictionary<int, SoundEffect>();

            // CreateDirectory returns the existing folder or makes an empty one, so a missing
            // Worlds folder gives an empty table instead of an error.
            DirectoryInfo directory = Directory.CreateDirectory(getSoundDirectory());
            foreach (FileInfo file in directory.GetFiles("*.sar", SearchOption.AllDirectories))
            {
                StreamReader reader = new StreamReader(file.FullName);
                while (!reader.EndOfStream)
                {
                    string line = getFullLine(reader);
                    if (line != null)
                    {
                        string[] data = line.Split(':');
                        // The line is split at every ':' and only the first two parts are used. An
                        // id repeated anywhere across the files makes Add throw.
                        sounds.Add(int.Parse(data[0]), Base.content.Load<SoundEffect>(getSoundDirectory() + data[1]));
                    }
                }
                reader.Close();
            }
        }

        static string getFullLine(StreamReader reader)
        {
            while (!reader.EndOfStream)
            {
                // Blank and '#' lines are skipped. After a real line, the following lines starting
                // with ':' or '#' are merged in, with comment lines dropped, so "5" followed by
                // ":sfx" yields "5:sfx". null comes back only when the stream ends without an
                // entry.
                string line = reader.ReadLine().TrimEnd('\r');
                if (!line.StartsWith("#") && line.Length > 0)
                {
                    while (!reader.EndOfStream && ":#".Contains((char)reader.Peek()))
                    {
                        string next = reader.ReadLine().TrimEnd('\r');
                        if (!next.StartsWith("#") && next.Length > 0)
                            line = line + next;
                    }
                    return line;
                }
            }
            return null;
        }

        /// <summary>
        /// A new instance of the sound, for the caller to play and track. An unknown id throws.
        /// </summary>
        public static SoundEffectInstance getSound(int id)
        {
            SoundEffectInstance instance = sounds[id].CreateInstance();
            // The volume is copied at creation, so later changes to volume do not reach instances
            // already handed out.
            instance.Volume = volume;
            return instance;
        }

        public static void playSound(int id)
        {
            sounds[id].Play(volume, 0, 0);
        }

        public static string getSoundDirectory()
        {
            return "Worlds/";
        }
    }
}
