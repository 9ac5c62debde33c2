// Stand-in for Unity's PlayerPrefs: a key/value store read from PlayerPrefs.json in Application.persistentDataPath at
// first use and written there by Save (the engine saves it when the game quits).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> kept;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        // In the file each value is [type name, value].
        static Dictionary<string, object> values
        {
            get
            {
                if (kept != null) return kept;
                kept = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var e in JsonSerializer.Deserialize<Dictionary<string, JsonElement[]>>(File.ReadAllText(FilePath)))
                        kept[e.Key] = e.Value[0].GetString() == "Int32" ? e.Value[1].GetInt32() : e.Value[0].GetString() == "Single" ? (object)e.Value[1].GetSingle() : e.Value[1].GetString();
                return kept;
            }
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values.ToDictionary(v => v.Key, v => new[] { v.Value.GetType().Name, v.Value }))); }

        // A new process: the next use reads the file again.
        internal static void Unload() { kept = null; }
    }
}
