// Stand-in for LeanTween: tweens that really move positions, scales, rotations and values over game time.
// A hidden runner object kept across scenes advances every running tween once a frame in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutExpo, easeInOutExpo, easeInCirc, easeInBack, easeOutBack }

/// <summary>A path of cubic curves; the points are read in fours: start, control, control, end.</summary>
public class LTBezierPath
{
    readonly Vector3[] pts;

    public LTBezierPath(Vector3[] pts)
    {
        if (pts == null || pts.Length < 4) throw new ArgumentException("LTBezierPath needs at least four points.");
        this.pts = (Vector3[])pts.Clone();
    }

    /// <summary>The point at ratio 0 (start) to 1 (end) along the path; outside 0..1 the last curve runs on.</summary>
    internal Vector3 At(float ratio)
    {
        int curves = pts.Length / 4;
        float s = ratio * curves;
        int i = Mathf.Clamp((int)Math.Floor(s), 0, curves - 1);
        float t = s - i, u = 1f - t;
        Vector3 a = pts[4 * i], b = pts[4 * i + 1], c = pts[4 * i + 2], d = pts[4 * i + 3];
        return a * (u * u * u) + b * (3f * u * u * t) + c * (3f * u * t * t) + d * (t * t * t);
    }
}

/// <summary>One running tween; the setters change it and hand it back for chaining.</summary>
public class LTDescr
{
    internal enum Kind { Move, MoveLocal, MovePath, Scale, RotateY, Value, Delay }

    static int nextId;

    internal readonly Kind kind;
    internal readonly GameObject target;
    readonly bool hasTarget;
    readonly float duration;
    float delay, passed;
    bool started;
    internal bool unscaled, dead;
    LeanTweenType ease = LeanTweenType.linear;
    float overshoot = 1f;
    Vector3 from, to;
    float fromValue, toValue;
    LTBezierPath path;
    Action<float> onValue;
    Action onComplete, onStart;

    public int id { get; }

    LTDescr(Kind kind, GameObject target, float duration)
    {
        id = ++nextId;
        this.kind = kind;
        this.target = target;
        hasTarget = !ReferenceEquals(target, null);
        this.duration = Math.Max(0f, duration);
    }

    internal static LTDescr ToVector(Kind kind, GameObject target, Vector3 to, float time) { return new LTDescr(kind, target, time) { to = to }; }
    internal static LTDescr ToPath(GameObject target, LTBezierPath path, float time) { return new LTDescr(Kind.MovePath, target, time) { path = path }; }
    internal static LTDescr ToAngle(GameObject target, float to, float time) { return new LTDescr(Kind.RotateY, target, time) { toValue = to }; }
    internal static LTDescr ForValue(GameObject target, Action<float> onValue, float from, float to, float time)
    {
        return new LTDescr(Kind.Value, target, time) { onValue = onValue, fromValue = from, toValue = to };
    }
    internal static LTDescr ForDelay(GameObject target, float time, Action onComplete)
    {
        return new LTDescr(Kind.Delay, target, time) { onComplete = onComplete };
    }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    /// <summary>How far the back eases swing past their ends; 1 is the usual swing.</summary>
    public LTDescr setOvershoot(float overshoot) { this.overshoot = overshoot; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { unscaled = useUnScaledTime; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { unscaled = useEstimatedTime; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    /// <summary>Called when the delay is over, before the start value is read.</summary>
    public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }

    /// <summary>Moves the tween on by dt seconds; at its end it sets the final value, leaves the list and calls the completion callback.</summary>
    internal void Advance(float dt)
    {
        if (hasTarget && target == null) { LeanTween.Remove(this); return; }
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return;
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            if (onStart != null) onStart();
            if (dead || (hasTarget && target == null)) { LeanTween.Remove(this); return; }
            Begin();
        }
        passed += dt;
        bool done = passed >= duration - 1e-4f;
        Apply(Ease(done ? 1f : passed / duration));
        if (!done) return;
        LeanTween.Remove(this);
        if (onComplete != null) onComplete();
    }

    void Begin()
    {
        Transform t = hasTarget ? target.transform : null;
        switch (kind)
        {
            case Kind.Move: from = t.position; break;
            case Kind.MoveLocal: from = t.localPosition; break;
            case Kind.Scale: from = t.localScale; break;
            case Kind.RotateY: from = t.localEulerAngles; fromValue = from.y; break;
        }
    }

    void Apply(float e)
    {
        if (hasTarget && target == null) return;
        switch (kind)
        {
            case Kind.Move: target.transform.position = Vector3.LerpUnclamped(from, to, e); break;
            case Kind.MoveLocal: target.transform.localPosition = Vector3.LerpUnclamped(from, to, e); break;
            case Kind.MovePath: target.transform.position = path.At(e); break;
            case Kind.Scale: target.transform.localScale = Vector3.LerpUnclamped(from, to, e); break;
            case Kind.RotateY: target.transform.localEulerAngles = new Vector3(from.x, fromValue + (toValue - fromValue) * e, from.z); break;
            case Kind.Value: if (onValue != null) onValue(fromValue + (toValue - fromValue) * e); break;
        }
    }

    float Ease(float t)
    {
        float s = 1.70158f * overshoot;
        switch (ease)
        {
            case LeanTweenType.easeInCirc: return 1f - (float)Math.Sqrt(1f - t * t);
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case LeanTweenType.easeInOutExpo:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
            case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
            default: return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;

    static LTDescr Add(LTDescr tween)
    {
        if (runner == null)
        {
            // No runner means a new world (first use, or every object was destroyed): tweens of the old one are dropped.
            tweens.Clear();
            var go = new GameObject("LeanTween");
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTweenRunner>();
        }
        tweens.Add(tween);
        return tween;
    }

    internal static void Remove(LTDescr tween)
    {
        tween.dead = true;
        tweens.Remove(tween);
    }

    /// <summary>One frame: each running tween moves on by the frame's game time (unscaled time where asked).</summary>
    internal static void Step()
    {
        foreach (LTDescr t in tweens.ToArray())
        {
            if (t.dead) continue;
            try
            {
                t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            catch (Exception e)
            {
                Remove(t);
                Debug.LogException(e);
            }
        }
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Add(LTDescr.ToVector(LTDescr.Kind.Move, gameObject, to, time)); }
    public static LTDescr move(GameObject gameObject, LTBezierPath to, float time) { return Add(LTDescr.ToPath(gameObject, to, time)); }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Add(LTDescr.ToVector(LTDescr.Kind.MoveLocal, gameObject, to, time)); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(LTDescr.ToVector(LTDescr.Kind.Scale, gameObject, to, time)); }
    public static LTDescr rotateY(GameObject gameObject, float to, float time) { return Add(LTDescr.ToAngle(gameObject, to, time)); }

    /// <summary>Calls callOnUpdate each frame with a value going from 'from' to 'to'.</summary>
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(LTDescr.ForValue(gameObject, callOnUpdate, from, to, time));
    }

    public static LTDescr delayedCall(float delayTime, Action callback) { return Add(LTDescr.ForDelay(null, delayTime, callback)); }
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback) { return Add(LTDescr.ForDelay(gameObject, delayTime, callback)); }

    /// <summary>Stops every tween on the object without calling their completion callbacks.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr t in tweens.ToArray()) if (ReferenceEquals(t.target, gameObject) && !ReferenceEquals(gameObject, null)) Remove(t);
    }

    /// <summary>Stops the tween with that id without calling its completion callback.</summary>
    public static void cancel(int uniqueId)
    {
        foreach (LTDescr t in tweens.ToArray()) if (t.id == uniqueId) Remove(t);
    }
}

/// <summary>The hidden object's behaviour that advances the tweens each frame.</summary>
sealed class LeanTweenRunner : MonoBehaviour
{
    void Update() { LeanTween.Step(); }
}
