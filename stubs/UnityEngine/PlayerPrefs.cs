// Stands in for the Unity engine's PlayerPrefs: kept in a text file (GAME_PREFS_FILE, else
// PlayerPrefs.txt in the persistent data folder), one 'key<TAB>string<TAB>value' a line, written at each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;
        private static string s_File;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    Load();
                }
                return s_Values;
            }
        }

        private static void Load()
        {
            s_Values = new Dictionary<string, string>();
            s_File = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
            if (string.IsNullOrEmpty(s_File))
            {
                s_File = Application.persistentDataPath + "/PlayerPrefs.txt";
            }
            if (!File.Exists(s_File))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(s_File, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 3)
                {
                    s_Values[Unescape(parts[0])] = Unescape(parts[2]);
                }
            }
        }

        private static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                sb.Append(Escape(pair.Key)).Append("\tstring\t").Append(Escape(pair.Value)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(s_File));
            Directory.CreateDirectory(dir);
            File.WriteAllText(s_File, sb.ToString(), new UTF8Encoding(false));
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            // the whole file is rewritten on every SetString, whereas Unity writes its prefs to
            // disk only on PlayerPrefs.Save or when the application quits
            Save();
        }

        public static string GetString(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : "";
        }
    }
}
