// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and written through to Application.persistentDataPath/PlayerPrefs.txt, written from the game's calls, not Unity's source.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> (type, value as text); one `key<TAB>type<TAB>value` line a key in the file.
        static Dictionary<string, (string type, string value)> prefs;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, (string type, string value)> Prefs
        {
            get
            {
                if (prefs != null && loadedFrom == FilePath) return prefs;
                loadedFrom = FilePath;
                prefs = new Dictionary<string, (string, string)>();
                if (File.Exists(loadedFrom))
                    foreach (string line in File.ReadAllLines(loadedFrom))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3) prefs[Unescape(parts[0])] = (parts[1], Unescape(parts[2]));
                    }
                return prefs;
            }
        }

        internal static void Drop() => prefs = null;

        static string Get(string key, string type) => Prefs.TryGetValue(key, out var e) && e.type == type ? e.value : null;

        static void Set(string key, string type, string value)
        {
            Prefs[key] = (type, value);
            // Every set rewrites the whole file at once. Unity keeps changes in memory and writes
            // them only on Save or when the application quits.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "int") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
        public static void SetString(string key, string value) => Set(key, "string", value ?? "");

        public static void Save()
        {
            var prefs = Prefs;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllLines(loadedFrom, prefs.Select(e => Escape(e.Key) + "\t" + e.Value.type + "\t" + Escape(e.Value.value)));
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
