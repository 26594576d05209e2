/*
 * Loads every song listed in .mar files under Worlds/ into an id-keyed table when the class is
 * first used. It then plays, stops and sets the volume of those songs through MediaPlayer, with
 * repeat switched on.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace RenvoLix
{
    public static class MusicManager
    {
        static float volume;

        static Dictionary<int, Song> music;

        static MusicManager()
        {
            volume = 1.0f;
            music = new Dictionary<int, Song>();

            // CreateDirectory returns the existing folder or creates it, so a missing Worlds/
            // folder yields an empty table rather than an error.
            DirectoryInfo albumdirectory = Directory.CreateDirectory(getMusicDirectory());
            foreach (FileInfo file in albumdirectory.GetFiles("*.mar", SearchOption.AllDirectories))
            {
                using StreamReader reader = new StreamReader(file.FullName);
                while (!reader.EndOfStream)
                {
                    string line = getFullLine(reader);
                    if (line != null)
                    {
                        // Each entry has the form id:path, and only the text between the first and
                        // second colon is used. A repeated id makes Add throw, which fails the
                        // whole class initialization.
                        string[] data = line.Split(':');
                        music.Add(int.Parse(data[0]), Base.content.Load<Song>(getMusicDirectory() + data[1]));
                    }
                }
                reader.Close();
            }

            MediaPlayer.IsRepeating = true;
        }

        static string getFullLine(StreamReader reader)
        {
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();

                // Blank lines and lines starting with # are skipped.
                if (!line.StartsWith("#") && line.Length > 0)
                {
                    while (!reader.EndOfStream && ":#".Contains((char)reader.Peek()))
                    {
                        string additional = reader.ReadLine();
                        if (!additional.StartsWith("#") && additional.Length > 0)
                        {
                            line = line.Insert(line.Length, additional);
                        }
                    }
                    return line;
                }
            }
            // null means that only comments or blank lines were left.
            return null;
        }

        public static void playMusic(int musicid)
        {
            // -1 stops the music. The same song is not restarted while it plays (a stopped one
            // stays the active song), and an unknown id throws.
            if (musicid == -1)
            {
                MediaPlayer.Stop();
            } else if(MediaPlayer.Queue.ActiveSong != music[musicid] || MediaPlayer.State != MediaState.Playing)
            {
                MediaPlayer.Play(music[musicid]);
            }
        }

        public static float getVolume()
        {
            return volume;
        }

        public static void setVolume(float volume)
        {
            MusicManager.volume = volume;
            // The stored value is what getVolume returns; it starts at 1.
            MediaPlayer.Volume = volume;
        }

        public static string getMusicDirectory()
        {
            return "Worlds/";
        }
    }
}
