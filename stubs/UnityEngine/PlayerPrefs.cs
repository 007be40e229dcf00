// Part of the Unity engine stand-in: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error) : base(error) { }
    }

    /// <summary>
    /// Values live in memory and are written to persistentDataPath/playerprefs.txt on Save (and on each change, so a
    /// run that ends without Save keeps them as the device would on a normal exit). One line per key:
    /// kind, key and value, tab-separated, key and value escaped.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;
        private static string s_LoadedFrom;
        private const string FileName = "playerprefs.txt";

        /// <summary>
        /// Unity keeps these values in a store that depends on the platform (the registry on
        /// Windows, a plist on macOS), not in a text file under persistentDataPath, so a value
        /// saved by a real player build is not visible here and the other way round.
        /// </summary>
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values == null || s_LoadedFrom != path) Load(path);
                return s_Values;
            }
        }

        internal static void Reload()
        {
            s_Values = null;
            s_LoadedFrom = null;
        }

        private static void Load(string path)
        {
            s_Values = new Dictionary<string, object>();
            s_LoadedFrom = path;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) s_Values[key] = i;
                        break;
                    case "f":
                        if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) s_Values[key] = f;
                        break;
                    default:
                        s_Values[key] = value;
                        break;
                }
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else b.Append(c);
            }
            return b.ToString();
        }

        private static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue)
        {
            return key != null && Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static float GetFloat(string key, float defaultValue)
        {
            return key != null && Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static string GetString(string key, string defaultValue)
        {
            return key != null && Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (key != null && Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)kv.Value;
                b.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, b.ToString(), new UTF8Encoding(false));
        }
    }
}
