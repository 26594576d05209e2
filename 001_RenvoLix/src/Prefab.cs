/*
 * Parses a prefab definition. The part of the first line after '>' optionally names another prefab
 * to inherit from, and each other line is a segment name, '>', then ':'-separated fields. getData
 * resolves the inheritance once through buildFromRef, merging the referenced prefab field by field
 * with this prefab's non-empty fields winning. The BASE segment holds the id, base class, visual
 * string and size in fields 0 to 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

namespace RenvoLix {
    /// <summary>
    /// Represents a prefab entity.
    /// </summary>
    public class Prefab {
        const string IDBASE = "BASE";

        public string pack;
        Dictionary<string, string[]> data;
        int refprefab = -1;

        /// <summary>
        /// Constructor for the prefab.
        /// </summary>
        /// <param name="prefabstring">Prefab string</param>
        public Prefab(string prefabstring) {
            data = new Dictionary<string, string[]>();
            string[] prefabtext = prefabstring.Split('\n');
            // Only the text after '>' matters: a first line ending in >12 inherits from prefab 12,
            // and nothing after '>' means no inheritance.
            string[] refdata = prefabtext[0].Split('>');
            if (!refdata[1].Equals("")) {
                refprefab = int.Parse(refdata[1]);
            }

            for (int i = 1; i < prefabtext.Length; i++) {
                string[] line = prefabtext[i].Split('>');
                // A repeated segment name throws from Dictionary.Add, and a line without '>'
                // throws on line[1].
                data.Add(line[0], line[1].Split(':'));
            }
        }

        /// <summary>
        /// Builds a complete prefab string from a reference prefab.
        /// </summary>
        public void buildFromRef() {
            if (refprefab != -1) {
                Dictionary<string, string[]> refdata = PrefabManager.getPrefab(refprefab);
                foreach (string key in refdata.Keys) {
                    if (!data.ContainsKey(key)) {
                        data.Add(key, refdata[key]);
                    }
                    else {
                        string[] dataset = data[key];
                        string[] refdataset = refdata[key];
                        // For example, a reference ["a","b","c"] and own fields ["","z"] merge
                        // into ["a","z","c"].
                        string[] merge = new string[Math.Max(refdataset.Length, dataset.Length)];
                        for (int i = 0; i < merge.Length; i++) {
                            if (refdataset.Length > i) {
                                merge[i] = refdataset[i];
                            }
                            if (dataset.Length > i) {
                                if (!dataset[i].Equals("")) {
                                    merge[i] = dataset[i];
                                }
                            }
                        }

                        // Remove then Add replaces the entry with the merged fields.
                        data.Remove(key);
                        data.Add(key, merge);
                    }
                }
                // Cleared so the merge runs only once.
                refprefab = -1;
            }
        }

        /// <summary>
        /// Checks if the prefab has a segment.
        /// </summary>
        /// <param name="segment">Segment to check for</param>
        /// <returns>Whether the prefab has the segment</returns>
        public bool hasSegment(string segment) {
            return data.ContainsKey(segment);
        }

        /// <summary>
        /// Prefab accessors
        /// </summary>
        public int getId() {
            // An empty id field or a missing field gives -1. A missing BASE segment still throws
            // KeyNotFoundException.
            try {
                if (data[IDBASE][0].Equals("")) {
                    return -1;
                }
                return int.Parse(data[IDBASE][0]);
            }
            catch (IndexOutOfRangeException) {
                return -1; // Used for terminal prefabs
            }
        }

        public string getBaseClass() {
            return data[IDBASE][1];
        }

        public string getVisualString() {
            return data[IDBASE][2];
        }

        public Vector2 getSize() {
            return Helper.parseV2(data[IDBASE][3]);
        }

        /// <summary>
        /// This and the BASE accessors read the data as it stands, and only getData triggers the
        /// merge with the referenced prefab.
        /// </summary>
        public string[] getSegment(string segment) {
            return data[segment];
        }

        public Dictionary<string, string[]> getData() {
            if (refprefab != -1) {
                buildFromRef();
            }
            return data;
        }
    }
}
