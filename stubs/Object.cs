// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour,
// the coroutine yields and the attributes the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; } = "";

    // A destroyed object compares equal to null, as in Unity.
    public static bool operator ==(Object a, Object b)
    {
        bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => o != null;
    public override bool Equals(object o) => base.Equals(o);
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name;

    public static void Destroy(Object obj) { Host.Destroy(obj); }
    public static void DontDestroyOnLoad(Object target) { GameObject g = Host.GO(target); if (g != null) g.keep = true; }
    public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original, null); }
    public static T Instantiate<T>(T original, Transform parent) where T : Object { return Host.Clone(original, parent); }
}

public sealed class GameObject : Object
{
    internal List<Component> comps = new List<Component>();
    internal RectTransform rt;
    internal bool self = true, keep, inert, dying;
    internal string view; // a prefab's JSON view, which Instantiate builds anew
    internal string tag;

    public GameObject() : this("") { }
    public GameObject(string name) : this(name, false) { }
    // inert: a prefab template or a copy being built; outside any scene, no life cycle.
    internal GameObject(string name, bool inert)
    {
        this.name = name;
        this.inert = inert;
        rt = new RectTransform();
        rt.go = this;
        comps.Add(rt);
        if (!inert) Host.roots.Add(this);
    }

    public Transform transform => rt;
    public bool activeSelf => self;
    internal bool activeInHierarchy => self && !inert && !dying && (rt.up == null || rt.up.go.activeInHierarchy);
    public void SetActive(bool value) { if (self != value) { self = value; Host.Refresh(this); } }

    public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }
    internal Component Add(Type t)
    {
        if (typeof(Transform).IsAssignableFrom(t)) return rt;
        foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
            if (Get(r.type) == null) Add(r.type);
        Component c = (Component)Activator.CreateInstance(t, true);
        c.go = this;
        comps.Add(c);
        Host.Refresh(this);
        return c;
    }
    internal Component Get(Type t) => comps.Find(c => t.IsInstanceOfType(c));

    public T GetComponent<T>() => (T)(object)comps.Find(c => c is T);
    public T[] GetComponents<T>() => comps.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
    // Self first, then the active children depth-first.
    public T GetComponentInChildren<T>()
    {
        T r = GetComponent<T>();
        if (r != null) return r;
        foreach (GameObject k in rt.kids)
            if (k.self && (r = k.GetComponentInChildren<T>()) != null) return r;
        return default(T);
    }

    // The first active object of that name, roots in order, depth-first.
    public static GameObject Find(string name)
    {
        // The name is matched as a whole, so a path such as "a/b", which Unity's Find accepts,
        // matches nothing here.
        Transform t = Host.All<Transform>().Find(x => x.go.name == name);
        return t == null ? null : t.go;
    }

    // Calls the method of that name (any visibility, no arguments) on every component.
    public void SendMessage(string methodName)
    {
        bool any = false;
        foreach (Component c in comps.ToArray())
        {
            MethodInfo m = Host.Method(c.GetType(), methodName, 0);
            if (m != null) { any = true; Host.Invoke(c, m, null); }
        }
        if (!any) Debug.LogError("SendMessage: nothing on " + name + " takes " + methodName);
    }
}

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.rt;
    /// <summary>
    /// This is null unless a view sets it, where Unity gives "Untagged".
    /// </summary>
    public string tag => go.tag;
    public override string name { get { return go.name; } set { go.name = value; } }
    public T GetComponent<T>() => go.GetComponent<T>();
}

/// <summary>
/// This has no enabled property, unlike Unity's Behaviour, so a behaviour is switched on and off
/// only through its object's SetActive.
/// </summary>
public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    internal bool awoken, live, started;
    public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }
}

public sealed class Coroutine
{
    internal IEnumerator it;
    internal MonoBehaviour owner;
    internal bool dead;
    internal int frame;
    internal object wait; // null: next frame, or a WaitForSeconds / WaitForEndOfFrame
    internal double wake;
}
public sealed class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
public sealed class WaitForEndOfFrame { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    internal Type type;
    public RequireComponent(Type requiredComponent) { type = requiredComponent; }
}
[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }
