// Stand-in for the Unity engine's static services: Time, Random, Debug, Application, Screen,
// SystemInfo, Input, KeyCode, PlayerPrefs (a JSON file) and JsonUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1;
}

public static class Random
{
    internal static System.Random rng = new System.Random();
    public static void InitState(int seed) { rng = new System.Random(seed); }
    // Max exclusive.
    public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
    // Both ends inclusive.
    public static float Range(float min, float max) => min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min);
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
}

public enum SystemLanguage { Chinese, English, ChineseSimplified, ChineseTraditional }

public static class Application
{
    /// <summary>
    /// Only sets a flag that the host reads through QuitRequested and calls OnApplicationQuit on
    /// live behaviours, so the process goes on running, whereas a Unity player exits.
    /// </summary>
    public static void Quit()
    {
        if (Host.quit) return;
        Host.quit = true;
        foreach (MonoBehaviour b in Host.All<MonoBehaviour>()) if (b.live) Host.Call(b, "OnApplicationQuit");
    }
    /// <summary>
    /// Any culture outside the Chinese ones gives English here, where Unity reports the actual
    /// system language.
    /// </summary>
    public static SystemLanguage systemLanguage
    {
        get
        {
            for (CultureInfo c = CultureInfo.CurrentCulture; c.Name != ""; c = c.Parent)
            {
                if (c.Name == "zh-Hans") return SystemLanguage.ChineseSimplified;
                if (c.Name == "zh-Hant") return SystemLanguage.ChineseTraditional;
            }
            return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;
        }
    }
}

public static class Screen
{
    /// <summary>
    /// Always 1080 here, unlike Unity, which reports the current screen width in pixels.
    /// </summary>
    public static int width => 1080;
}

public static class SystemInfo
{
    public static string deviceUniqueIdentifier
    {
        get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
    }
}

public enum KeyCode { U }

public static class Input
{
    // True only during the frame the host pressed the key in.
    public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
}

// Kept in the JSON file named by PLAYERPREFS_FILE, else PlayerPrefs.json in the working directory.
public static class PlayerPrefs
{
    class Store
    {
        public Dictionary<string, int> ints = new Dictionary<string, int>();
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public Dictionary<string, string> strings = new Dictionary<string, string>();
    }
    static Store s;
    static string file;

    static PlayerPrefs() { Load(); }

    internal static void Load()
    {
        string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
        file = Path.GetFullPath(string.IsNullOrEmpty(env) ? "PlayerPrefs.json" : env);
        s = null;
        try { if (File.Exists(file)) s = JsonSerializer.Deserialize<Store>(File.ReadAllText(file), JsonUtility.options); }
        catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + file + ": " + e.Message); }
        if (s == null) s = new Store();
    }

    public static bool HasKey(string key) => s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
    public static int GetInt(string key, int defaultValue = 0) { int v; return s.ints.TryGetValue(key, out v) ? v : defaultValue; }
    public static float GetFloat(string key, float defaultValue = 0) { float v; return s.floats.TryGetValue(key, out v) ? v : defaultValue; }
    public static string GetString(string key, string defaultValue = "") { string v; return s.strings.TryGetValue(key, out v) ? v : defaultValue; }
    /// <summary>
    /// Every Set and DeleteKey writes the file at once, whereas Unity keeps changes in memory until
    /// Save or quit.
    /// </summary>
    public static void SetInt(string key, int value) { Drop(key); s.ints[key] = value; Save(); }
    public static void SetFloat(string key, float value) { Drop(key); s.floats[key] = value; Save(); }
    public static void SetString(string key, string value) { Drop(key); s.strings[key] = value; Save(); }
    public static void DeleteKey(string key) { Drop(key); Save(); }
    public static void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, JsonSerializer.Serialize(s, JsonUtility.options));
    }
    static void Drop(string key) { s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }
}

// Public instance fields only (nested objects and arrays included); [NonSerialized] ones are left out.
public static class JsonUtility
{
    /// <summary>
    /// Private fields marked [SerializeField] are left out here, unlike Unity's JsonUtility, which
    /// includes them.
    /// </summary>
    internal static JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
    };

    static void FieldsOnly(JsonTypeInfo info)
    {
        if (info.Kind != JsonTypeInfoKind.Object) return;
        for (int i = info.Properties.Count - 1; i >= 0; i--)
        {
            FieldInfo f = info.Properties[i].AttributeProvider as FieldInfo;
            if (f == null || f.IsDefined(typeof(NonSerializedAttribute), false)) info.Properties.RemoveAt(i);
        }
    }

    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

    // Sets the fields the JSON names and leaves the others as they are.
    public static void FromJsonOverwrite(string json, object objectToOverwrite)
    {
        if (string.IsNullOrEmpty(json)) return;
        using (JsonDocument doc = JsonDocument.Parse(json))
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                FieldInfo f = objectToOverwrite.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (f != null && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, options));
            }
    }
}
