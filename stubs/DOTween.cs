// Stand-in for DOTween (DG.Tweening): the transform tweens the game uses. A tween moves its target
// every frame by scaled time, ends exactly on its end value (a shake on the scale it began with),
// then calls OnComplete once; a tween whose target is destroyed stops silently.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public enum Ease { Linear, InBack }

public class Tween
{
    internal static List<Tween> all = new List<Tween>();
    internal Transform target;
    internal int kind; // 0 move, 1 local move, 2 local move y, 3 shake scale
    internal Vector3 from, to;
    internal float duration, elapsed, strength;
    internal int vibrato;
    internal Ease ease;
    internal Action onComplete;

    public Tween SetEase(Ease ease) { this.ease = ease; return this; }
    public Tween OnComplete(Action action) { onComplete = action; return this; }

    internal static void Tick()
    {
        foreach (Tween t in all.ToArray())
        {
            if (t.target == null) { all.Remove(t); continue; }
            t.elapsed += Time.deltaTime;
            float p = t.duration <= 0 ? 1 : Math.Min(1f, t.elapsed / t.duration);
            t.Apply(p);
            if (p < 1) continue;
            all.Remove(t);
            if (t.onComplete != null)
            {
                try { t.onComplete(); }
                catch (Exception e) { UnityEngine.Debug.LogError(e); }
            }
        }
    }

    void Apply(float p)
    {
        if (kind == 3)
        {
            float s = strength * (1 - p) * (float)Math.Cos(p * vibrato * Math.PI * 2);
            target.localScale = p >= 1 ? from : from + new Vector3(s, s, s);
            return;
        }
        Vector3 v = p >= 1 ? to : from + (to - from) * Eval(p);
        if (kind == 0) target.position = v;
        else if (kind == 1) target.localPosition = v;
        else target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z);
    }

    // InBack pulls back a little before it goes; without an ease a tween runs linear.
    float Eval(float p) => ease == Ease.InBack ? p * p * (2.70158f * p - 1.70158f) : p;
}

/// <summary>The tweens a transform starts.</summary>
public static class TransformTweens
{
    static Tween Make(Transform target, int kind, Vector3 from, Vector3 to, float duration)
    {
        Tween t = new Tween { target = target, kind = kind, from = from, to = to, duration = duration };
        Tween.all.Add(t);
        return t;
    }
    public static Tween DOMove(this Transform target, Vector3 endValue, float duration) => Make(target, 0, target.position, endValue, duration);
    public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration) => Make(target, 1, target.localPosition, endValue, duration);
    public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) => Make(target, 2, target.localPosition, new Vector3(0, endValue, 0), duration);
    public static Tween DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
    {
        Tween t = Make(target, 3, target.localScale, target.localScale, duration);
        t.strength = strength;
        t.vibrato = vibrato;
        return t;
    }
}
