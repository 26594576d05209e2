/*
 * Loads every vertex sheet once, on first use of the class, from .par files anywhere under Worlds/
 * into a table keyed by integer id that getVertex looks up. Each logical entry is split on ':',
 * and its first field is the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;

namespace RenvoLix
{
    public static class VertexManager
    {
        private static Dictionary<int, VertexSheet> vertexes;

        static VertexManager()
        {
            vertexes = new Dictionary<int, VertexSheet>();

            // CreateDirectory also returns an existing directory, so a folder that was missing
            // just yields no sheets.
            DirectoryInfo dinfo = Directory.CreateDirectory(getVertexDirectory());
            foreach (FileInfo vertex in dinfo.GetFiles("*.par", SearchOption.AllDirectories))
            {
                using StreamReader read = new StreamReader(vertex.FullName);
                while (!read.EndOfStream)
                {
                    String full = getFullLine(read);
                    if (full != null)
                    {
                        String[] line = full.Split(':');
                        // A repeated id makes Dictionary.Add throw, which fails the static
                        // initializer.
                        vertexes.Add(Int32.Parse(line[0]), new VertexSheet(line));
                    }
                }
                read.Close();
            }
        }

        static string getFullLine(StreamReader reader)
        {
            while (!reader.EndOfStream)
            {
                string s = reader.ReadLine();
                if (!s.StartsWith("#") && s.Length > 0)
                {
                    // Following lines that start with ':' continue the entry and are appended, so
                    // "5:a" followed by ":b" gives "5:a:b". Lines starting with '#' are skipped
                    // here, and any other line, including a blank one, ends the entry.
                    while (!reader.EndOfStream && ":#".Contains((char)reader.Peek()))
                    {
                        string m = reader.ReadLine();
                        if (!m.StartsWith("#") && m.Length > 0)
                        {
                            s = s.Insert(s.Length, m);
                        }
                    }
                    return s;
                }
            }
            return null;
        }

        public static VertexSheet getVertex(int prefab)
        {
            // An id with no loaded sheet throws KeyNotFoundException.
            return vertexes[prefab];
        }

        public static String getVertexDirectory()
        {
            return "Worlds/";
        }
    }
}
