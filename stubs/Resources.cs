// Stand-in for the Unity engine's assets: Resources.Load from the output's Resources/ folder
// (TextAsset, AudioClip, GameObject views in JSON), AudioSource that plays nothing, BoxCollider2D.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public class TextAsset : Object
{
    public string text { get; internal set; }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    bool playing;
    public AudioClip clip;
    public float volume = 1;
    public bool loop;
    public bool isPlaying => playing;
    /// <summary>
    /// isPlaying stays true after Play until the clip is cleared and Play is called again, whereas
    /// Unity's turns false when a non-looping clip ends; PlayOneShot is ignored.
    /// </summary>
    public void Play() { playing = clip != null; }
    public void PlayOneShot(AudioClip clip) { }
}

public class Collider2D : Behaviour { }

public class BoxCollider2D : Collider2D
{
    /// <summary>
    /// This is 100 by 100 by default, where Unity's default BoxCollider2D is 1 by 1.
    /// </summary>
    public Vector2 size = new Vector2(100, 100);
}

public static class Resources
{
    internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public static T Load<T>(string path) where T : Object
    {
        Type t = typeof(T);
        if (t == typeof(GameObject))
        {
            GameObject g;
            if (!prefabs.TryGetValue(path, out g))
            {
                string file = Find(path, ".json");
                if (file == null) return null;
                string json = File.ReadAllText(file);
                prefabs[path] = g = View.Build(json);
                g.view = json;
            }
            return g as T;
        }
        // Clips are found only as .wav and text only as .csv, whereas Unity loads any supported
        // extension; any other type gives null.
        string found = t == typeof(AudioClip) ? Find(path, ".wav") : t == typeof(TextAsset) ? Find(path, ".csv") : null;
        if (found == null) return null;
        if (t == typeof(AudioClip)) return new AudioClip { name = Path.GetFileNameWithoutExtension(found) } as T;
        return new TextAsset { name = Path.GetFileNameWithoutExtension(found), text = File.ReadAllText(found) } as T;
    }

    static string Find(string path, string extension)
    {
        string full = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
        return File.Exists(full) ? full : null;
    }
}

// Builds an inert object tree from a view (design section 4): objects first, then the fields.
static class View
{
    static Dictionary<string, Type> types = new Dictionary<string, Type>();

    internal static GameObject Build(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            List<KeyValuePair<Component, JsonElement>> wires = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = Make(doc.RootElement, null, wires);
            foreach (KeyValuePair<Component, JsonElement> w in wires)
                foreach (JsonProperty p in w.Value.EnumerateObject()) Set(w.Key, p.Name, p.Value, root);
            return root;
        }
    }

    static GameObject Make(JsonElement e, GameObject parent, List<KeyValuePair<Component, JsonElement>> wires)
    {
        JsonElement v;
        GameObject g = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", true);
        if (parent != null) { g.rt.up = parent.rt; parent.rt.kids.Add(g); }
        if (e.TryGetProperty("tag", out v)) g.tag = v.GetString();
        if (e.TryGetProperty("position", out v)) g.rt.localPosition = (Vector3)Value(v, typeof(Vector3), g);
        if (e.TryGetProperty("components", out v))
            foreach (JsonProperty p in v.EnumerateObject())
            {
                Type t = TypeNamed(p.Name);
                if (t == null) { Debug.LogError("View: no component type " + p.Name); continue; }
                Component c = typeof(Transform).IsAssignableFrom(t) ? g.rt : g.comps.Find(x => x.GetType() == t) ?? g.Add(t);
                wires.Add(new KeyValuePair<Component, JsonElement>(c, p.Value));
            }
        if (e.TryGetProperty("children", out v)) foreach (JsonElement k in v.EnumerateArray()) Make(k, g, wires);
        return g;
    }

    // A component type by simple name, from the assemblies that use this one.
    static Type TypeNamed(string name)
    {
        Type found;
        if (types.TryGetValue(name, out found)) return found;
        Assembly me = typeof(Component).Assembly;
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (a != me && Array.Find(a.GetReferencedAssemblies(), n => n.Name == me.GetName().Name) == null) continue;
            Type[] ts;
            try { ts = a.GetTypes(); }
            catch (ReflectionTypeLoadException x) { ts = x.Types; }
            foreach (Type t in ts)
                if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return types[name] = t;
        }
        return null;
    }

    static void Set(Component o, string name, JsonElement v, GameObject root)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, all);
            if (f != null) { f.SetValue(o, Value(v, f.FieldType, root)); return; }
            PropertyInfo p = t.GetProperty(name, all);
            if (p != null && p.CanWrite) { p.SetValue(o, Value(v, p.PropertyType, root)); return; }
        }
        Debug.LogError("View: no member " + name + " on " + o.GetType().Name);
    }

    static object Value(JsonElement v, Type t, GameObject root)
    {
        switch (v.ValueKind)
        {
            case JsonValueKind.String:
                string s = v.GetString();
                if (s.StartsWith("@")) return Ref(root, s.Substring(1), t);
                return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            case JsonValueKind.Number:
                return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            case JsonValueKind.Array:
                if (t == typeof(Vector2) || t == typeof(Vector3))
                {
                    List<float> n = new List<float>();
                    foreach (JsonElement x in v.EnumerateArray()) n.Add(x.GetSingle());
                    return t == typeof(Vector2) ? new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n.Count > 2 ? n[2] : 0);
                }
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, v.GetArrayLength());
                for (int i = 0; i < a.Length; i++) a.SetValue(Value(v[i], et, root), i);
                return a;
        }
        return null;
    }

    // "@a/b": the object at that path under the view's root (names, or child indices).
    static object Ref(GameObject root, string path, Type t)
    {
        GameObject g = root;
        foreach (string step in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int i;
            GameObject n = g.rt.kids.Find(k => k.name == step);
            if (n == null && int.TryParse(step, out i) && i >= 0 && i < g.rt.kids.Count) n = g.rt.kids[i];
            if (n == null) { Debug.LogError("View: no object at @" + path); return null; }
            g = n;
        }
        if (t.IsAssignableFrom(typeof(GameObject))) return g;
        Component c = g.Get(t);
        if (c == null) Debug.LogError("View: no " + t.Name + " at @" + path);
        return c;
    }
}
