// Stand-in for Unity's UnityEngine.PlayerPrefs: keyed int/float/string settings kept in a JSON file
// (PlayerPrefs.json in the working directory, or the file UNITY_PLAYERPREFS names), written on Save and at exit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;

        private static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(path) ? Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.json") : path;
            }
        }

        /// <summary>Each value is stored with a type prefix: "i:", "f:" or "s:".</summary>
        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, string>();
                try
                {
                    if (File.Exists(FilePath))
                        s_Values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? s_Values;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                AppDomain.CurrentDomain.ProcessExit += (sender, args) => Save();
                return s_Values;
            }
        }

        private static bool TryGet(string key, char kind, out string value)
        {
            string stored;
            value = null;
            if (!Values.TryGetValue(key, out stored) || stored.Length < 2 || stored[0] != kind) return false;
            value = stored.Substring(2);
            return true;
        }

        public static void SetInt(string key, int value) { Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return TryGet(key, 'i', out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }

        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            return TryGet(key, 'f', out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static void SetString(string key, string value) { Values[key] = "s:" + value; }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return TryGet(key, 's', out v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            if (s_Values == null) return;
            try
            {
                // This stub writes every value to one JSON file. Unity keeps them in the registry,
                // a plist or a file, depending on platform.
                File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
