using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace RenvoLix
{
    /// <summary>
    /// Reads every *.pack file under Worlds/ once. A pack holds prefab blocks separated by blank
    /// lines; '#' lines are comments. A block starts with "id>refid" (refid may be empty) and
    /// goes on with one "SEGMENT>field:field" line per segment.
    /// </summary>
    public static class PrefabManager
    {
        public const string EXTRA = "EXTRA";
        const string BASE = "BASE";

        static Dictionary<int, Prefab> prefabs;
        static List<Pack> packs;

        static PrefabManager()
        {
            prefabs = new Dictionary<int, Prefab>();
            packs = new List<Pack>();

            DirectoryInfo directory = Directory.CreateDirectory(getPrefabDirectory());
            foreach (FileInfo file in directory.GetFiles("*.pack", SearchOption.AllDirectories).OrderBy(f => f.FullName, StringComparer.Ordinal))
            {
                string name = Path.GetFileNameWithoutExtension(file.Name);
                List<Prefab> packprefabs = new List<Prefab>();
                foreach (string block in readBlocks(file.FullName))
                {
                    Prefab prefab = new Prefab(block);
                    prefab.pack = name;
                    // The key is the id before '>' on the first line; a duplicate throws.
                    prefabs.Add(int.Parse(block.Substring(0, block.IndexOf('>'))), prefab);
                    packprefabs.Add(prefab);
                }
                packs.Add(new Pack(name, packprefabs.ToArray()));
            }

            // Resolving every reference up front lets callers read ids and segments straight off
            // the Prefab objects of a pack.
            foreach (Prefab prefab in prefabs.Values)
                prefab.getData();
        }

        static IEnumerable<string> readBlocks(string path)
        {
            List<string> lines = new List<string>();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.TrimEnd('\r', ' ', '\t');
                if (line.StartsWith("#"))
                    continue;
                if (line.Length == 0)
                {
                    if (lines.Count > 0)
                        yield return string.Join("\n", lines);
                    lines.Clear();
                }
                else
                    lines.Add(line);
            }
            if (lines.Count > 0)
                yield return string.Join("\n", lines);
        }

        /// <summary>
        /// The merged segments of a prefab. An unknown id throws.
        /// </summary>
        public static Dictionary<string, string[]> getPrefab(int prefab)
        {
            Prefab found;
            if (!prefabs.TryGetValue(prefab, out found))
                throw new KeyNotFoundException("Prefab " + prefab + " not found");
            return found.getData();
        }

        /// <summary>
        /// The fields of one segment of a prefab, or null when the prefab has no such segment.
        /// </summary>
        public static string[] getPrefab(int prefab, string segment)
        {
            string[] fields;
            if (getPrefab(prefab).TryGetValue(segment, out fields))
                return fields;
            return null;
        }

        /// <summary>
        /// Creates the class named in BASE field 1 with its (screen, parent, prefab) constructor.
        /// </summary>
        public static Entity loadEntity(Screen screen, Entity parent, int prefab)
        {
            string classname = getPrefab(prefab, BASE)[1];
            Type type = findType(classname);
            if (type == null)
                throw new TypeLoadException("Class " + classname + " of prefab " + prefab + " not found");
            try
            {
                return (Entity)Activator.CreateInstance(type, screen, parent, prefab);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// The class of that full name in any loaded assembly.
        /// </summary>
        static Type findType(string classname)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(classname);
                if (type != null)
                    return type;
            }
            return null;
        }

        /// <summary>
        /// The packs holding prefabs with ids from min to max inclusive, each cut down to those
        /// prefabs, in file name order.
        /// </summary>
        public static Pack[] getPacks(int min, int max)
        {
            List<Pack> found = new List<Pack>();
            foreach (Pack pack in packs)
            {
                Prefab[] inrange = pack.getPrefabs().Where(p => p.getId() >= min && p.getId() <= max).ToArray();
                if (inrange.Length > 0)
                    found.Add(new Pack(pack.name, inrange));
            }
            return found.ToArray();
        }

        public static string getPrefabDirectory()
        {
            return "Worlds/";
        }
    }
}
