// Stand-in for UnityEngine.PlayerPrefs: saved values, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> saved = new Dictionary<string, object>();

        public static int GetInt(string key) { return saved.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { saved[key] = value; }
        public static string GetString(string key) { return saved.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { saved[key] = value; }
        public static void DeleteAll() { saved.Clear(); }
    }
}
