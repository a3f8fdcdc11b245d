// Stands in for LeanTween, the tweening add-on: alpha, move, scale and rotateAround over game time,
// with a delay, an ease, a ping-pong loop and cancel; only what SimpleFade, SimpleMove, SimpleRotate
// and SimpleScale call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeOutQuad, easeOutElastic }

public class LTDescr
{
    internal UnityEngine.Object target;
    internal float from, time, delay, passed;
    internal bool pingPong;
    internal LeanTweenType ease;
    internal Action<LTDescr, float> apply;

    public LTDescr setFrom(float from) { this.from = from; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }

    /// <summary>Moves on by the frame's time; false once a tween that does not loop is done.</summary>
    internal bool Step()
    {
        passed += Time.deltaTime;
        if (passed < delay) return true;
        float t = time > 0 ? (passed - delay) / time : 1;
        if (pingPong) t = t % 2 > 1 ? 2 - t % 2 : t % 2;
        t = Math.Min(t, 1);
        apply(this, ease == LeanTweenType.easeOutQuad ? t * (2 - t)
            : ease == LeanTweenType.easeOutElastic && t > 0 && t < 1 ? MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * MathF.PI * 2 / 3) + 1
            : t);
        return pingPong || t < 1;
    }
}

public class LeanTween : MonoBehaviour
{
    static List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween driver;

    static LTDescr add(UnityEngine.Object target, float time, float from, Action<LTDescr, float> apply)
    {
        if (!driver)
        {
            GameObject g = new GameObject("~LeanTween");
            DontDestroyOnLoad(g);
            driver = g.AddComponent<LeanTween>();
        }
        LTDescr d = new LTDescr { target = target, time = time, from = from, apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr alpha(RectTransform rect, float to, float time)
    {
        Graphic g = rect.GetComponent<Graphic>();
        return add(g, time, g.color.a, (d, t) => g.color = new Color(g.color.r, g.color.g, g.color.b, d.from + (to - d.from) * t));
    }

    public static LTDescr move(RectTransform rect, Vector3 to, float time)
    {
        Vector3 from = rect.position;
        return add(rect, time, 0, (d, t) => rect.position = from + (to - from) * t);
    }

    public static LTDescr scale(RectTransform rect, Vector3 to, float time)
    {
        Vector3 from = rect.localScale;
        return add(rect, time, 0, (d, t) => rect.localScale = from + (to - from) * t);
    }

    public static LTDescr rotateAround(GameObject g, Vector3 axis, float degrees, float time)
    {
        Quaternion from = g.transform.rotation;
        return add(g, time, 0, (d, t) => g.transform.rotation = Quaternion.AngleAxis(degrees * t, axis) * from);
    }

    public static void cancel(GameObject g) => tweens.RemoveAll(d => d.target == g || d.target is Component c && c.gameObject == g);

    /// <summary>Only the driver advances the tweens, so they move once a frame however many LeanTweens exist.</summary>
    void Update()
    {
        if (this == driver) tweens.RemoveAll(d => !d.target || !d.Step());
    }
}
