/*
 * Loads every shader once, in the static constructor, which runs on first use, so Base.content
 * must already be set. It creates the shader folder if it is absent, reads every .ear file below
 * it, and registers each logical line "id:asset" as the Effect loaded from that asset path, keyed
 * by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix {
    public static class ShaderManager {
        static Dictionary<int, Effect> shaders;

        static ShaderManager() {
            shaders = new Dictionary<int, Effect>();

            DirectoryInfo directoryInfo = Directory.CreateDirectory(getShaderDirectory());
            FileInfo[] earfiles = directoryInfo.GetFiles("*.ear", SearchOption.AllDirectories);
            foreach (FileInfo file in earfiles) {
                using StreamReader textReader = new StreamReader(file.FullName);
                while (!textReader.EndOfStream) {
                    string line = getFullLine(textReader);
                    if (line != null) {
                        string[] shaderstrings = line.Split(':');
                        // A repeated id throws from Dictionary.Add, and a non-numeric id throws
                        // from int.Parse.
                        shaders.Add(int.Parse(shaderstrings[0]), Base.content.Load<Effect>(getShaderDirectory() + shaderstrings[1]));
                    }
                }
                textReader.Close();
            }
        }

        /// <summary>
        /// Returns the next line that is neither empty nor a '#' comment, joined with the following
        /// lines that start with ':' or '#'. Comment lines among those are skipped. For example,
        /// "3" followed by ":fx" gives "3:fx". Returns null when only comments remain.
        /// </summary>
        static string getFullLine(StreamReader reader) {
            while (!reader.EndOfStream) {
                string input = reader.ReadLine();
                if (!input.StartsWith("#") && input.Length > 0) {
                    while (!reader.EndOfStream && ":#".Contains((char)reader.Peek())) {
                        string append = reader.ReadLine();
                        if (!append.StartsWith("#") && append.Length > 0) {
                            input = input.Insert(input.Length, append);
                        }
                    }
                    return input;
                }
            }
            return null;
        }

        public static Effect getEffect(int id) {
            return shaders[id];
        }

        public static string getShaderDirectory() {
            return "Worlds/";
        }
    }
}
