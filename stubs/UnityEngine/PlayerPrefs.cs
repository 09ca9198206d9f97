// Stand-in for Unity's PlayerPrefs: a key table kept in the file that the environment variable
// PLAYER_PREFS names (PlayerPrefs.txt in the working directory by default), read on first use and
// written by Save().
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine {

    public static class PlayerPrefs {
        private static Dictionary<string, string> values;

        private static string path {
            get { return Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt"; }
        }

        private static Dictionary<string, string> table {
            get {
                if (values == null) {
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return table.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) {
            table[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue = "") {
            return table.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) {
            table[key] = value;
        }

        public static void DeleteKey(string key) {
            table.Remove(key);
        }

        /// <summary>
        /// Only this call writes the file, while Unity also writes the preferences to disk on
        /// quitting.
        /// </summary>
        public static void Save() {
            File.WriteAllText(path, JsonSerializer.Serialize(table, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }
}
