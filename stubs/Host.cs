// Stand-in for the Unity engine's player loop (life cycle, coroutines, invokes, triggers, scenes,
// Instantiate), with Host: the few controls example/ and tests/ use in place of the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine;

public static class Host
{
    class Inv { public MonoBehaviour b; public string m; public double due; public int frame; }
    class Msg { public string to, m; public int frame; }

    internal static List<GameObject> roots = new List<GameObject>();
    internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
    internal static double now;
    internal static bool quit;
    internal static long startMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
    static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
    static List<Coroutine> routines = new List<Coroutine>();
    static List<Inv> invokes = new List<Inv>();
    static List<Msg> messages = new List<Msg>();
    static List<MonoBehaviour> starts = new List<MonoBehaviour>();
    static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
    static int frame;
    static bool loading;
    const double Eps = 1e-6;
    const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static void RegisterScene(int index, Action build) { scenes[index] = build; }
    public static void PressKey(KeyCode key) { nextKeys.Add(key); }
    public static bool QuitRequested => quit;
    public static List<GameObject> Roots => new List<GameObject>(roots);
    public static bool Pending => routines.Exists(c => !c.dead && c.owner != null) || invokes.Exists(i => i.b != null)
        || Tween.all.Exists(t => t.target != null) || messages.Count > 0;

    // One frame: Starts, Updates, triggers, invokes, coroutines, tweens, messages, end of frame.
    public static void Step(float dt)
    {
        frame++;
        Time.deltaTime = dt * Time.timeScale;
        now += Time.deltaTime;
        keys = nextKeys;
        nextKeys = new HashSet<KeyCode>();
        for (int n = 0; starts.Count > 0 && n < 100; n++)
        {
            MonoBehaviour[] s = starts.ToArray();
            starts.Clear();
            foreach (MonoBehaviour b in s) if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
        }
        foreach (MonoBehaviour b in All<MonoBehaviour>()) if (b.live && b.started) Call(b, "Update");
        // Trigger callbacks run after every Update here, whereas in Unity they come from the
        // physics step, which runs before Update.
        Triggers();
        foreach (Inv i in invokes.ToArray())
        {
            if (i.frame >= frame || i.due > now + Eps) continue;
            invokes.Remove(i);
            if (i.b == null) continue;
            MethodInfo m = Method(i.b.GetType(), i.m, 0);
            if (m == null) Debug.LogError("Invoke: " + i.b.GetType().Name + " has no method " + i.m);
            else Invoke(i.b, m, null);
        }
        foreach (Coroutine c in routines.ToArray())
            if (!c.dead && c.frame < frame && (c.wait == null || c.wait is WaitForSeconds && c.wake <= now + Eps)) Advance(c);
        Tween.Tick();
        foreach (Msg m in messages.ToArray())
        {
            if (m.frame >= frame) continue;
            messages.Remove(m);
            GameObject g = roots.Find(r => r.name == m.to);
            if (g == null) Debug.Log("UnitySendMessage: no object named " + m.to);
            else g.SendMessage(m.m);
        }
        foreach (Coroutine c in routines.ToArray()) if (!c.dead && c.wait is WaitForEndOfFrame) Advance(c);
        routines.RemoveAll(c => c.dead);
        keys.Clear();
    }

    // Ends everything without user callbacks; the engine starts afresh.
    public static void Reset()
    {
        foreach (GameObject g in roots) Mark(g);
        roots.Clear(); scenes.Clear(); routines.Clear(); invokes.Clear(); messages.Clear(); starts.Clear();
        keys.Clear(); nextKeys.Clear(); Tween.all.Clear(); Umeng.Analytics.Events.Clear(); Resources.prefabs.Clear();
        AndroidJavaObject.adUnit = null;
        quit = loading = false;
        now = frame = 0;
        Time.deltaTime = 0;
        Time.timeScale = 1;
        PlayerPrefs.Load();
        Random.rng = new System.Random();
        startMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    static void Mark(GameObject g)
    {
        g.dying = g.destroyed = true;
        foreach (Component c in g.comps) { c.destroyed = true; if (c is MonoBehaviour) ((MonoBehaviour)c).live = false; }
        foreach (GameObject k in g.rt.kids) Mark(k);
    }

    internal static void Send(string to, string method) { messages.Add(new Msg { to = to, m = method, frame = frame }); }

    /// <summary>
    /// The old objects go and the new scene is built within this call, whereas Unity finishes a
    /// scene load in the next frame.
    /// </summary>
    internal static void LoadScene(int index)
    {
        foreach (GameObject g in roots.ToArray()) if (!g.keep) Kill(g);
        Action build;
        if (!scenes.TryGetValue(index, out build)) { Debug.LogError("Scene " + index + " is not registered"); return; }
        // The scene is wired before any Awake or OnEnable runs.
        loading = true;
        try { build(); }
        finally { loading = false; }
        foreach (GameObject g in roots.ToArray()) Refresh(g);
    }

    internal static GameObject GO(Object o) => o is Component ? ((Component)o).go : o as GameObject;

    // Brings the behaviours of g and its children in line with activeInHierarchy.
    internal static void Refresh(GameObject g)
    {
        if (loading || g.destroyed) return;
        foreach (Component c in g.comps.ToArray())
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.destroyed) continue;
            if (!g.activeInHierarchy) { Off(b); continue; }
            if (b.live) continue;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); if (!g.activeInHierarchy || b.destroyed) continue; }
            b.live = true;
            Call(b, "OnEnable");
            if (!b.started) starts.Add(b);
        }
        foreach (GameObject k in g.rt.kids.ToArray()) Refresh(k);
    }

    static void Off(MonoBehaviour b)
    {
        if (b == null || !b.live) return;
        b.live = false;
        foreach (Coroutine c in routines) if (ReferenceEquals(c.owner, b)) c.dead = true;
        Call(b, "OnDisable");
    }

    /// <summary>
    /// The object is destroyed at once, whereas Unity's Destroy takes effect only after the current
    /// Update loop.
    /// </summary>
    internal static void Destroy(Object o)
    {
        if (o == null) return;
        Component c = o as Component;
        if (o is GameObject) Kill((GameObject)o);
        else if (c == null) o.destroyed = true;
        else
        {
            MonoBehaviour b = c as MonoBehaviour;
            Off(b);
            if (b != null && b.awoken) Call(b, "OnDestroy");
            c.go.comps.Remove(c);
            c.destroyed = true;
        }
    }

    static void Kill(GameObject g)
    {
        if (g.dying) return;
        List<GameObject> all = new List<GameObject>();
        Tree(g, all);
        foreach (GameObject x in all) x.dying = true;
        foreach (GameObject x in all) foreach (Component c in x.comps.ToArray()) Off(c as MonoBehaviour);
        foreach (GameObject x in all)
            foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy");
        g.rt.Siblings().Remove(g);
        g.rt.up = null;
        foreach (GameObject x in all) { x.destroyed = true; foreach (Component c in x.comps) c.destroyed = true; }
    }

    static void Tree(GameObject g, List<GameObject> all)
    {
        all.Add(g);
        foreach (GameObject k in g.rt.kids) Tree(k, all);
    }

    // The components of type T on active objects, roots in order, depth-first.
    internal static List<T> All<T>() where T : Component
    {
        List<T> l = new List<T>();
        foreach (GameObject g in roots.ToArray()) Walk(g, l);
        return l;
    }
    static void Walk<T>(GameObject g, List<T> l) where T : Component
    {
        if (!g.self) return;
        foreach (Component c in g.comps) if (c is T) l.Add((T)c);
        foreach (GameObject k in g.rt.kids) Walk(k, l);
    }

    // Every pair of overlapping active boxes (world position as centre, size) gets OnTriggerStay2D.
    static void Triggers()
    {
        List<BoxCollider2D> cs = All<BoxCollider2D>();
        for (int i = 0; i < cs.Count; i++)
            for (int j = i + 1; j < cs.Count; j++)
            {
                BoxCollider2D a = cs[i], b = cs[j];
                Vector3 d = a.transform.position - b.transform.position;
                if (a.go == b.go || Math.Abs(d.x) * 2 >= a.size.x + b.size.x || Math.Abs(d.y) * 2 >= a.size.y + b.size.y) continue;
                Touch(a, b);
                Touch(b, a);
            }
    }
    static void Touch(Collider2D a, Collider2D other)
    {
        if (a.go.activeInHierarchy)
            foreach (Component c in a.go.comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) Call(c, "OnTriggerStay2D", other);
    }

    // The most derived declaration of that name (any visibility); invoking it dispatches virtually.
    internal static MethodInfo Method(Type type, string name, int args)
    {
        string key = type.AssemblyQualifiedName + "|" + name + "|" + args;
        MethodInfo m;
        if (methods.TryGetValue(key, out m)) return m;
        for (Type t = type; m == null && t != typeof(Component); t = t.BaseType)
            m = Array.Find(t.GetMethods(Declared), x => x.Name == name && x.GetParameters().Length == args);
        return methods[key] = m;
    }

    internal static void Call(Component c, string name, params object[] args)
    {
        MethodInfo m = Method(c.GetType(), name, args.Length);
        if (m != null) Invoke(c, m, args.Length == 0 ? null : args);
    }

    // As in Unity, an exception in a callback is logged and the frame goes on.
    internal static void Invoke(Component c, MethodInfo m, object[] args)
    {
        try
        {
            IEnumerator e = m.Invoke(c, args) as IEnumerator;
            if (e != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(e);
        }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
    }

    internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator it)
    {
        if (!b.go.activeInHierarchy)
        {
            Debug.LogError("StartCoroutine: " + b.name + " is not active, so the coroutine does not run");
            return null;
        }
        Coroutine c = new Coroutine { it = it, owner = b };
        routines.Add(c);
        Advance(c);
        return c;
    }

    static void Advance(Coroutine c)
    {
        if (c.owner == null || !c.owner.go.activeInHierarchy) { c.dead = true; return; }
        try { if (!c.it.MoveNext()) { c.dead = true; return; } }
        catch (Exception e) { c.dead = true; Debug.LogError(e); return; }
        object y = c.it.Current;
        c.frame = frame;
        // Any other yielded value, such as a nested coroutine or an IEnumerator, waits only one
        // frame here, whereas Unity waits for it to finish.
        c.wait = y is WaitForSeconds || y is WaitForEndOfFrame ? y : null;
        if (y is WaitForSeconds) c.wake = now + ((WaitForSeconds)y).seconds;
    }

    internal static void AddInvoke(MonoBehaviour b, string method, float time)
    {
        invokes.Add(new Inv { b = b, m = method, due = now + time, frame = frame });
    }

    // Instantiate of a view's prefab: a fresh copy built from the view, wired, then Awake/OnEnable.
    internal static T Clone<T>(T original, Transform parent) where T : Object
    {
        GameObject src = GO(original);
        if (src == null) throw new ArgumentException("Instantiate was given no object");
        if (src.view == null) throw new NotSupportedException("Only prefabs loaded from views can be instantiated: " + src.name);
        GameObject root = View.Build(src.view);
        root.name = src.name + "(Clone)";
        Live(root);
        if (parent != null) { root.rt.up = parent; parent.kids.Add(root); }
        else roots.Add(root);
        Refresh(root);
        return original is GameObject ? (T)(Object)root : (T)(Object)root.Get(original.GetType());
    }

    static void Live(GameObject g)
    {
        g.inert = false;
        foreach (GameObject k in g.rt.kids) Live(k);
    }
}
