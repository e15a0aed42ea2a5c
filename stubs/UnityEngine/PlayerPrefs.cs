// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a JSON file (GALDETRO_PREFS, else ./PlayerPrefs.json). Not the engine; only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values; // int, float or string
        static string path;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                path = Environment.GetEnvironmentVariable("GALDETRO_PREFS");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
                if (!File.Exists(path)) return values;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    JsonElement root = doc.RootElement;
                    if (root.TryGetProperty("int", out JsonElement ints)) foreach (JsonProperty p in ints.EnumerateObject()) values[p.Name] = p.Value.GetInt32();
                    if (root.TryGetProperty("float", out JsonElement fl)) foreach (JsonProperty p in fl.EnumerateObject()) values[p.Name] = p.Value.GetSingle();
                    if (root.TryGetProperty("string", out JsonElement st)) foreach (JsonProperty p in st.EnumerateObject()) values[p.Name] = p.Value.GetString();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value ?? "";

        /// <summary>
        /// Unity also writes preferences out by itself when the application quits. This stub writes
        /// nothing unless Save is called, and then it rewrites the whole file with every stored
        /// key.
        /// </summary>
        public static void Save()
        {
            Dictionary<string, object> v = Values;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using (var stream = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (string kind in new[] { "int", "float", "string" })
                    {
                        w.WriteStartObject(kind);
                        foreach (KeyValuePair<string, object> kv in v)
                        {
                            if (kind == "int" && kv.Value is int i) w.WriteNumber(kv.Key, i);
                            else if (kind == "float" && kv.Value is float f) w.WriteNumber(kv.Key, f);
                            else if (kind == "string" && kv.Value is string s) w.WriteString(kv.Key, s);
                        }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                File.WriteAllBytes(path, stream.ToArray());
            }
        }

        internal static void ResetAll() { values = null; path = null; }
    }
}
