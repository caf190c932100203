// Stand-in for UnityEngine.PlayerPrefs: key/value store written to a file under Application.persistentDataPath
// on Save() and when the application quits (UnityEngine.Host.Engine.Quit), as Unity does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> sValues;
        private static string sLoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                // Values reload from disk whenever Application.persistentDataPath differs from the
                // last load, which drops unsaved changes; in Unity that path cannot be set, so
                // this never happens there.
                if (sValues == null || sLoadedFrom != FilePath)
                {
                    Load();
                }
                return sValues;
            }
        }

        private static void Load()
        {
            sValues = new Dictionary<string, object>();
            sLoadedFrom = FilePath;
            if (!File.Exists(sLoadedFrom))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(sLoadedFrom))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Uri.UnescapeDataString(parts[1]);
                string value = Uri.UnescapeDataString(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        sValues[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        sValues[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        sValues[key] = value;
                        break;
                }
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(value));
            }
            File.WriteAllLines(FilePath, lines);
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }
    }
}
