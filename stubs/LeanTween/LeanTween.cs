// Stand-in for the LeanTween tween asset: linear tweens advanced on the Unity stand-in's frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps one static list of LTDescr tweens, which Engine.OnFrame steps once per frame and
/// Engine.OnReset clears. A step that finishes removes its tween and then runs onComplete. A tween
/// that is dropped, because its target is gone or its step threw, is removed without running
/// onComplete, and any exception is logged. Each factory method wraps a property of the target in
/// read and write closures. LTDescr reads the start value on its first step, interpolates linearly
/// toward the end value or the relative offset, and handles ping-pong or clamp looping.
/// </summary>
public class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Engine.OnFrame += Update;
        Engine.OnReset += () => tweens.Clear();
    }

    static void Update(float dt)
    {
        foreach (var t in tweens.ToArray())
        {
            if (t.removed) continue;
            bool done;
            try { done = t.Step(dt); }
            catch (Exception e) { Debug.LogException(e); done = t.dropped = true; }
            if (!done) continue;
            t.removed = true;
            tweens.Remove(t);
            if (t.onComplete == null || t.dropped) continue;
            try { t.onComplete(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    static LTDescr Add(GameObject go, float time, Func<float[]> read, Action<float[]> write, Func<bool> alive = null)
    {
        var t = new LTDescr(go, time, read, write, alive);
        tweens.Add(t);
        return t;
    }

    static float[] V(Vector3 v) { return new[] { v.x, v.y, v.z }; }
    static Vector3 V(float[] a) { return new Vector3(a[0], a[1], a[2]); }

    public static void cancel(GameObject gameObject)
    {
        foreach (var t in tweens) if (ReferenceEquals(t.target, gameObject)) t.removed = true;
        tweens.RemoveAll(t => t.removed);
    }

    public static void cancel(RectTransform rectTransform) { cancel(rectTransform.gameObject); }

    public static bool isTweening(GameObject gameObject)
    {
        foreach (var t in tweens) if (!t.removed && ReferenceEquals(t.target, gameObject)) return true;
        return false;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var tr = gameObject.transform;
        return Add(gameObject, time, () => V(tr.localScale), v => tr.localScale = V(v)).To(V(to));
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time) { return scale(rectTransform.gameObject, to, time); }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        var tr = gameObject.transform;
        return Add(gameObject, time, () => V(tr.localPosition), v => tr.localPosition = V(v)).To(V(to));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        var tr = gameObject.transform;
        return Add(gameObject, time, () => new[] { tr.localPosition.x },
            v => { var p = tr.localPosition; tr.localPosition = new Vector3(v[0], p.y, p.z); }).To(new[] { to });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var tr = gameObject.transform;
        return Add(gameObject, time, () => new[] { tr.localPosition.y },
            v => { var p = tr.localPosition; tr.localPosition = new Vector3(p.x, v[0], p.z); }).To(new[] { to });
    }

    // Alpha of the Graphic (Image/Text) on the object; without one the tween only keeps time.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        var g = gameObject.GetComponent<Graphic>();
        return Add(gameObject, time, () => new[] { g != null ? g.color.a : to }, v =>
        {
            if (g == null) return;
            var c = g.color;
            g.color = new Color(c.r, c.g, c.b, v[0]);
        }).To(new[] { to });
    }

    public static LTDescr alpha(RectTransform rectTransform, float to, float time) { return alpha(rectTransform.gameObject, to, time); }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Add(canvasGroup.gameObject, time, () => new[] { canvasGroup.alpha }, v => canvasGroup.alpha = v[0], () => canvasGroup != null).To(new[] { to });
    }

    public static LTDescr color(RectTransform rectTransform, Color to, float time)
    {
        var g = rectTransform.gameObject.GetComponent<Graphic>();
        return Add(rectTransform.gameObject, time, () => g != null ? new[] { g.color.r, g.color.g, g.color.b, g.color.a } : new[] { to.r, to.g, to.b, to.a },
            v => { if (g != null) g.color = new Color(v[0], v[1], v[2], v[3]); }).To(new[] { to.r, to.g, to.b, to.a });
    }

    // Turns the object by `degrees` about `axis` (applied as Euler angles added to its starting rotation).
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float degrees, float time)
    {
        var tr = gameObject.transform;
        float m = axis.magnitude;
        var d = m > 0 ? new Vector3(axis.x / m * degrees, axis.y / m * degrees, axis.z / m * degrees) : new Vector3(0, 0, 0);
        return Add(gameObject, time, () => V(tr.rotation.eulerAngles), v => tr.rotation = Quaternion.Euler(V(v)))
            .ToRelative(new[] { d.x, d.y, d.z });
    }
}

public class LTDescr
{
    internal readonly GameObject target;
    internal Action onComplete;
    internal bool removed, dropped;
    readonly float time;
    readonly Func<float[]> read;
    readonly Action<float[]> write;
    readonly Func<bool> alive;
    float[] from, to, delta;
    float elapsed;
    bool started, backward, pingPong, infinite;
    int loopsLeft = 1;   // full cycles still to run (a ping-pong cycle is there and back)

    internal LTDescr(GameObject target, float time, Func<float[]> read, Action<float[]> write, Func<bool> alive)
    {
        this.target = target; this.time = time; this.read = read; this.write = write; this.alive = alive;
    }

    internal LTDescr To(float[] end) { to = end; return this; }
    internal LTDescr ToRelative(float[] d) { delta = d; return this; }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
    public LTDescr setLoopPingPong(int loops) { pingPong = true; return setLoopCount(loops); }
    public LTDescr setLoopClamp() { return setLoopClamp(-1); }
    public LTDescr setLoopClamp(int loops) { pingPong = false; return setLoopCount(loops); }

    // loops <= 0: endless (never completes); n: n cycles.
    public LTDescr setLoopCount(int loops)
    {
        infinite = loops <= 0;
        loopsLeft = Math.Max(loops, 1);
        return this;
    }

    void Apply(float k)
    {
        var v = new float[from.Length];
        for (int i = 0; i < v.Length; i++) v[i] = from[i] + (to[i] - from[i]) * k;
        write(v);
    }

    // Advances by dt; returns true when the tween has finished, or is dropped because its target is gone.
    internal bool Step(float dt)
    {
        if (target == null || (alive != null && !alive())) return dropped = true;
        if (!started)
        {
            started = true;
            from = read();
            if (delta != null) { to = new float[from.Length]; for (int i = 0; i < to.Length; i++) to[i] = from[i] + delta[i]; }
        }
        elapsed += dt;
        if (time > 0 && elapsed < time) { Apply(backward ? 1 - elapsed / time : elapsed / time); return false; }

        // End of a leg: finish, turn back (ping-pong) or restart from the start value (clamp).
        bool cycleDone = !pingPong || backward;
        if (cycleDone && !infinite && --loopsLeft <= 0) { Apply(pingPong ? 0 : 1); return true; }
        elapsed = time > 0 ? elapsed % time : 0;
        float k = time > 0 ? elapsed / time : 0;
        backward = pingPong && !backward;
        Apply(backward ? 1 - k : k);
        return false;
    }
}
