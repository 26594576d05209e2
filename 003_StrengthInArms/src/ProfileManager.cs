/*
 * Keeps player profiles as .siap files under the relative Profiles/ directory. The static
 * constructor creates that directory, reads every .siap file in it and its subfolders, and keeps
 * the ones that deserialize as SIAProfile. It sorts them by SIAProfile's own ordering and then
 * reverses them. create writes a new profile file and appends it to the list. savePrimary rewrites
 * the file for primaryprofile, which must have been set through setPrimary first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Runtime.Serialization.Formatters.Binary;

namespace Strength_In_Arms
{
    public static class ProfileManager
    {
        public static SIAProfile primaryprofile;
        public static List<SIAProfile> profiles;
        static ProfileManager()
        {
            profiles = new List<SIAProfile>();
            DirectoryInfo dinfo = Directory.CreateDirectory(getProfileDirectory());
            foreach (FileInfo file in dinfo.GetFiles("*.siap", SearchOption.AllDirectories))
            {
                // A file that can't be read as a profile is left out of the list.
                SIAProfile profile = load(file.FullName);
                if (profile != null)
                    profiles.Add(profile);
            }

            // Reverse after Sort gives descending order; profiles added later by create go at the
            // end without re-sorting.
            profiles.Sort(); profiles.Reverse();


        }
        public static SIAProfile create(String name)
        {
            SIAProfile profile = new SIAProfile();
            profile.name = name;
            // The name becomes the file name directly, and FileMode.Create overwrites an existing
            // profile of the same name.
            Stream stream = File.Open(getProfileDirectory() + name + ".siap", FileMode.Create);
            BinaryFormatter bformatter = RenvoLix.SaveFormatter.create();
            bformatter.Serialize(stream, profile);
            stream.Close();
            profiles.Add(profile);
            return profile;
        }
        private static SIAProfile load(String file)
        {
            using Stream stream = File.Open(file, FileMode.OpenOrCreate);
            SIAProfile profile = RenvoLix.SaveFormatter.read(stream) as SIAProfile;
            stream.Close();
            return profile;
        }

        public static void savePrimary()
        {
            // Throws a NullReferenceException if setPrimary has not been called with a profile.
            Stream stream = File.Open(getProfileDirectory() + primaryprofile.name + ".siap", FileMode.Create);
            BinaryFormatter bformatter = RenvoLix.SaveFormatter.create();
            bformatter.Serialize(stream, primaryprofile);
            stream.Close();
        }

        public static void setPrimary(SIAProfile profile)
        {
            primaryprofile = profile;
        }
        
        public static String getProfileDirectory()
        {
            // A relative path, so it resolves against the process's current directory.
            return "Profiles/";
        }


    }
}
