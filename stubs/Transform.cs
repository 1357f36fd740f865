// Stand-in for the Unity engine: Transform, RectTransform, Vector2, Vector3 and Color.
// Positions have no rotation or scale: position = parent's position + localPosition.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform up;
    internal List<GameObject> kids = new List<GameObject>();
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);

    /// <summary>
    /// Read-only here, while Unity's parent property can also be assigned, which reparents and
    /// keeps the world position; code using this stub must call SetParent instead.
    /// </summary>
    public Transform parent => up;
    public Vector3 position
    {
        get { return up == null ? localPosition : up.position + localPosition; }
        set { localPosition = up == null ? value : value - up.position; }
    }
    public int childCount => kids.Count;
    /// <summary>
    /// Indexes the child list directly, so an index out of range throws
    /// ArgumentOutOfRangeException, where Unity throws UnityException for a child out of bounds.
    /// </summary>
    public Transform GetChild(int index) => kids[index].rt;

    public void SetParent(Transform p) { SetParent(p, true); }
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == null) p = null; // a destroyed parent counts as none
        if ((object)p == up || p == this) return;
        Vector3 w = position;
        Siblings().Remove(go);
        up = p;
        if (up != null || !go.inert) Siblings().Add(go);
        if (worldPositionStays) position = w;
        Host.Refresh(go);
    }
    // An index past the end means last.
    public void SetSiblingIndex(int index)
    {
        List<GameObject> s = Siblings();
        if (s.Remove(go)) s.Insert(Math.Max(0, Math.Min(index, s.Count)), go);
    }
    internal List<GameObject> Siblings() => up != null ? up.kids : Host.roots;
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta = new Vector2(100, 100);
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 one => new Vector2(1, 1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
    public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override string ToString() => "(" + x + ", " + y + ")";
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
    public static Color white => new Color(1, 1, 1);
    public static Color green => new Color(0, 1, 0);
    public static Color red => new Color(1, 0, 0);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);
}
