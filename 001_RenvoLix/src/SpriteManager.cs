/*
 * Caches designs keyed by prefab id, built lazily from records read once from every *.var file
 * under the sprite directory. The static constructor splits each record on ':', taking field 0 as
 * the id and field 1 as the design type. addImage turns a record into a Design on first request,
 * and makeSprite asks that design for a Visual.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public static class SpriteManager
    {
        //Master List
        static private Dictionary<int, Design> designs;

        //List of Prefabs mapping to files
        static private Dictionary<int, string[]> prefabdesigns;

        static SpriteManager()
        {
            designs = new Dictionary<int, Design>();
            prefabdesigns = new Dictionary<int, string[]>();

            // CreateDirectory returns the existing directory too, so a missing folder gives an
            // empty record table rather than an error.
            DirectoryInfo directory=Directory.CreateDirectory(getSpriteDirectory());
            foreach (FileInfo file in directory.GetFiles("*.var", SearchOption.AllDirectories))
            {
                using StreamReader reader = new StreamReader(file.FullName);
                
                while (!reader.EndOfStream)
                {
                    String line = getFullLine(reader);
                    if (line != null)
                    {
                        string[] properties = line.Split(':');
                        // Dictionary.Add throws on a repeated id, which here surfaces as a failure
                        // of the type initializer.
                        prefabdesigns.Add(Int32.Parse(properties[0]), properties);
                    }
                }
            }
        }


        //Used for loading loading screen
        public static void loadAll()
        {
            // Builds every design up front, so later makeSprite calls find them cached.
            foreach (var pair in prefabdesigns)
            {
                addImage(pair.Key);
            }
        }

        /// <summary>
        /// Returns the next record, skipping blank and '#' lines. A record is extended while the
        /// next raw line starts with ':' or '#', and comment lines are dropped; e.g. "12:Sprite",
        /// "#note", ":a.png", ":b.png" give "12:Sprite:a.png:b.png". Returns null when only blanks
        /// or comments remain.
        /// </summary>
        private static String getFullLine(StreamReader reader)
        {
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine().Trim();
                if (!line.StartsWith("#") && line.Length>0)
                {
                    while (!reader.EndOfStream && ":#".Contains((char)reader.Peek()))
                    {
                        string nextline = reader.ReadLine();
                        if (!nextline.StartsWith("#") && nextline.Length>0)
                        {
                            line = line.Insert(line.Length, nextline);
                        }
                    }
                    return line;
                }
            }
            return null;
        }

        /// <summary>
        /// True means a record exists; a type string matching no case leaves no design stored.
        /// </summary>
        public static Boolean addImage(int prefab)
        {
            if (designs.ContainsKey(prefab))
            {
                return true;
            }

            if (prefabdesigns.ContainsKey(prefab))
            {
                switch (prefabdesigns[prefab][1])
                {
                    case "Sprite":
                        designs.Add(prefab, new Design_Sprite(prefabdesigns[prefab]));
                        break;
                    case "SpriteSheet":
                        designs.Add(prefab, new DesignSprite_SpriteSheet(prefabdesigns[prefab]));
                        break;
                    case "Animation":
                        designs.Add(prefab, new DesignSprite_Animation(prefabdesigns[prefab]));
                        break;
                    case "HCut":
                        designs.Add(prefab, new DesignSprite_HCut(prefabdesigns[prefab]));
                        break;
                    case "VCut":
                        designs.Add(prefab, new DesignSprite_VCut(prefabdesigns[prefab]));
                        break;
                    case "HSlice":
                        designs.Add(prefab, new DesignSprite_HSlice(prefabdesigns[prefab]));
                        break;
                    case "VSlice":
                        designs.Add(prefab, new DesignSprite_VSlice(prefabdesigns[prefab]));
                        break;
                    case "Text":
                        designs.Add(prefab, new Design_Text(prefabdesigns[prefab]));
                        break;
                    case "Video":
                        designs.Add(prefab, new Design_Video(prefabdesigns[prefab]));
                        break;
                }
                return true;
            }

            return false;
        }

        public static Visual makeSprite(Entity entity, int prefab)
        {
            if (addImage(prefab))
            {
                Design d = designs[prefab];

                return d.createInstance(entity);
            }

            throw new Exception("Image not found");
        }

        public static String getSpriteDirectory()
        {
            // Relative path used both as a file-system folder by the constructor and as a prefix
            // for TitleContainer and content paths.
            return "Worlds/";
        }
    }
}
