// Stand-in for the WeChat mini-game platform API the web build calls (frame rate and its key-value
// storage): the storage is a dictionary in memory, the frame rate is only held.
using System.Collections.Generic;

public static class WxGameUtils
{
    private static readonly Dictionary<string, object> store = new Dictionary<string, object>();

    public static int frameRate;

    public static void SetFrameRate(int frame) { frameRate = frame; }

    public static void SetInt(string key, int value) { store[key] = value; }
    public static int GetInt(string key, int defaultValue) { object v; return store.TryGetValue(key, out v) && v is int i ? i : defaultValue; }

    public static void SetString(string key, string value) { store[key] = value; }
    public static string GetString(string key, string defaultValue) { object v; return store.TryGetValue(key, out v) && v is string s ? s : defaultValue; }

    public static void SetFloat(string key, float value) { store[key] = value; }
    public static float GetFloat(string key, float defaultValue) { object v; return store.TryGetValue(key, out v) && v is float f ? f : defaultValue; }

    public static void DeleteAll() { store.Clear(); }
    public static void DeleteKey(string key) { store.Remove(key); }
    public static bool HasKey(string key) { return store.ContainsKey(key); }
}
