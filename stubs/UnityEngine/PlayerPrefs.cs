// Plain stand-in for the Unity engine (headless): PlayerPrefs, in memory or in a file the host names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>(); // int, float or string
        static string filePath;

        /// <summary>Host side: the file the prefs live in (null = memory only). Setting it loads the
        /// file (empty prefs when it does not exist); every change is written back to it.
        /// Format: one "type\tkey\tvalue" line per key (type i, f or s; \\, tab and newlines escaped).</summary>
        public static string FilePath
        {
            get => filePath;
            set { filePath = value; Load(); }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }

        public static void Save()
        {
            if (filePath == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                            : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            Directory.CreateDirectory(dir);
            string tmp = filePath + ".tmp";
            File.WriteAllText(tmp, sb.ToString());
            File.Move(tmp, filePath, true);
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        static void Load()
        {
            values.Clear();
            if (filePath == null || !File.Exists(filePath)) return;
            foreach (var line in File.ReadAllLines(filePath))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), text = Unescape(p[2]);
                switch (p[0])
                {
                    case "i": values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
                    case "f": values[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
                    default: values[key] = text; break;
                }
            }
        }

        static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>Host.Reset: empties the prefs in memory; the file and FilePath are left alone.</summary>
        internal static void ClearMemory() => values.Clear();
    }
}
