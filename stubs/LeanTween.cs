// Replacement for LeanTween: the tweens that the game's scripts start, advanced once a frame by
// Time.deltaTime from the engine stand-in's player loop, each ease computed by its formula.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub has only ten ease types, while LeanTween's own enum also holds others such as
/// easeOutQuad, easeInOutCubic and punch.
/// </summary>
public enum LeanTweenType {
    linear,
    easeInOutQuad,
    easeInBack,
    easeOutBack,
    easeInElastic,
    easeOutElastic,
    easeInCirc,
    easeInQuad,
    easeOutCubic,
    easeInCubic
}

public class LTDescr {
    internal GameObject target;
    internal Func<Vector3> getStart;
    internal Action<Vector3> apply;
    internal Vector3 from;
    internal Vector3 to;
    internal float time;
    internal float delay;
    internal float passed;
    internal bool started;
    internal int legs = 1;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action<float> onUpdate;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType easeType) {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float seconds) {
        delay = seconds;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> callback) {
        onUpdate = callback;
        return this;
    }

    public LTDescr setOnComplete(Action callback) {
        onComplete = callback;
        return this;
    }

    // Out and back, loops times.
    public LTDescr setLoopPingPong(int loops) {
        legs = 2 * loops;
        return this;
    }
}

public static class LeanTween {
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(float from, float to, float time) => value(null, from, to, time);

    public static LTDescr value(GameObject gameObject, float from, float to, float time) {
        LTDescr d = Add(gameObject, time, null, null);
        d.from = new Vector3(from, 0f, 0f);
        d.to = new Vector3(to, 0f, 0f);
        d.apply = v => d.onUpdate?.Invoke(v.x);
        return d;
    }

    // A move starts from where its object is when its delay ends.
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, time, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v, to);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, time, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v, to);

    // Drops the object's tweens without their onComplete.
    public static void cancel(GameObject gameObject) => tweens.RemoveAll(d => ReferenceEquals(d.target, gameObject));

    private static LTDescr Add(GameObject gameObject, float time, Func<Vector3> getStart, Action<Vector3> apply, Vector3 to = default) {
        LTDescr d = new LTDescr { target = gameObject, time = time, getStart = getStart, apply = apply, to = to };
        tweens.Add(d);
        return d;
    }

    internal static void Reset() => tweens.Clear();

    /// <summary>
    /// The last frame of a tween lands exactly on its end value, and then its onComplete runs once.
    /// </summary>
    internal static void Update() {
        foreach (LTDescr d in tweens.ToArray()) {
            if (!tweens.Contains(d)) continue;
            if (d.target is not null && !d.target) {
                tweens.Remove(d);
                continue;
            }
            float step = Time.deltaTime;
            if (d.delay > 0f) {
                d.delay -= step;
                if (d.delay > 0f) continue;
                step = -d.delay;
            }
            if (!d.started) {
                d.started = true;
                if (d.getStart != null) d.from = d.getStart();
            }
            d.passed += step;
            // Within float drift of the end counts as the end.
            float t = d.time > 0f ? Math.Min(1f, d.passed / d.time) : 1f;
            if (t > 0.99999f) t = 1f;
            d.apply(t >= 1f ? d.to : d.from + (d.to - d.from) * Ease(d.ease, t));
            if (t < 1f) continue;
            if (--d.legs > 0) {
                (d.from, d.to) = (d.to, d.from);
                d.passed = 0f;
                continue;
            }
            tweens.Remove(d);
            d.onComplete?.Invoke();
        }
    }

    private static float Ease(LeanTweenType ease, float t) {
        const float back = 1.70158f;
        const float elastic = 2f * MathF.PI / 3f;
        switch (ease) {
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
            case LeanTweenType.easeInBack:
                return (back + 1f) * t * t * t - back * t * t;
            case LeanTweenType.easeOutBack:
                return 1f + (back + 1f) * MathF.Pow(t - 1f, 3f) + back * (t - 1f) * (t - 1f);
            case LeanTweenType.easeInElastic:
                return t <= 0f ? 0f : -MathF.Pow(2f, 10f * t - 10f) * MathF.Sin((10f * t - 10.75f) * elastic);
            case LeanTweenType.easeOutElastic:
                return t <= 0f ? 0f : MathF.Pow(2f, -10f * t) * MathF.Sin((10f * t - 0.75f) * elastic) + 1f;
            case LeanTweenType.easeInCirc:
                return 1f - MathF.Sqrt(1f - t * t);
            case LeanTweenType.easeInQuad:
                return t * t;
            case LeanTweenType.easeOutCubic:
                return 1f - MathF.Pow(1f - t, 3f);
            case LeanTweenType.easeInCubic:
                return t * t * t;
            default:
                return t;
        }
    }
}
