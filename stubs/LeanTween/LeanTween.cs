// Working replacement for the LeanTween tweening library, written from the game's calls: real
// tweens advanced every frame by a hidden updater object, which a scene load takes away with them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutCubic, easeOutBounce, easeInOutBack, easeOutBack, punch,
    once, clamp, pingPong
}

public class LTDescr
{
    internal enum Kind { MoveLocal, MoveX, MoveY, MoveLocalY, Scale, Alpha, Color, Value, Call }

    internal Kind kind;
    internal GameObject target;
    internal Vector3 from, to;
    internal Color toColor;
    internal bool hasFrom, started, cancelled;
    internal float duration, delay, passed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal AnimationCurve curve;
    internal bool ignoreTimeScale;
    internal Action onComplete;
    internal Action<float> onUpdate;
    internal int id = -1;
    internal LeanTweenType loopType = LeanTweenType.once;
    internal int loopsLeft = 1;
    Color fromColor;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; curve = null; return this; }
    public LTDescr setEase(AnimationCurve easeCurve) { curve = easeCurve; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setFrom(Vector3 from) { this.from = from; hasFrom = true; return this; }
    public LTDescr setFrom(float from) { return setFrom(new Vector3(from, 0, 0)); }
    public LTDescr setIgnoreTimeScale(bool useUnscaledTime) { ignoreTimeScale = useUnscaledTime; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setId(int id) { this.id = id; return this; }
    public LTDescr setLoopCount(int loopCount) { loopsLeft = loopCount; return this; }
    public LTDescr setLoopClamp() { loopType = LeanTweenType.clamp; if (loopsLeft == 1) loopsLeft = -1; return this; }

    public LTDescr setLoopType(LeanTweenType type)
    {
        loopType = type;
        if (type != LeanTweenType.once && loopsLeft == 1) loopsLeft = -1;
        return this;
    }

    /// <summary>Advances the tween; false once it has ended.</summary>
    internal bool Update()
    {
        if (cancelled || kind != Kind.Call && !target) return false;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return true;
            dt = -delay;
        }
        if (!started)
        {
            started = true;
            if (!hasFrom) from = Read();
            fromColor = kind == Kind.Color ? ReadColor() : default(Color);
        }
        passed += dt;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(passed / duration);
        Apply(Ease(t));
        if (t < 1f) return true;
        if (loopsLeft > 0) loopsLeft--;
        if (loopsLeft != 0)
        {
            passed = 0f;
            if (loopType == LeanTweenType.pingPong) { Vector3 f = from; from = to; to = f; }
            return true;
        }
        if (onComplete != null) onComplete();
        return false;
    }

    float Ease(float t)
    {
        if (curve != null) return curve.Evaluate(t);
        switch (ease)
        {
            case LeanTweenType.easeOutQuad: return -t * (t - 2f);
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
            case LeanTweenType.easeOutBounce: return Bounce(t);
            case LeanTweenType.easeOutBack: { const float s = 1.70158f; float u = t - 1f; return 1f + (s + 1f) * u * u * u + s * u * u; }
            case LeanTweenType.easeInOutBack:
                {
                    const float s = 1.70158f * 1.525f;
                    return t < 0.5f ? (float)(Math.Pow(2 * t, 2) * ((s + 1) * 2 * t - s)) / 2f
                        : (float)(Math.Pow(2 * t - 2, 2) * ((s + 1) * (t * 2 - 2) + s) + 2) / 2f;
                }
            // Out to the target and back to the start.
            case LeanTweenType.punch: return Mathf.Sin(Mathf.PI * t);
            default: return t;
        }
    }

    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    Vector3 Read()
    {
        Transform tr = target ? target.transform : null;
        switch (kind)
        {
            case Kind.MoveLocal: return tr.localPosition;
            case Kind.MoveX: return new Vector3(tr.localPosition.x, 0, 0);
            case Kind.MoveY: return new Vector3(tr.position.y, 0, 0);
            case Kind.MoveLocalY: return new Vector3(tr.localPosition.y, 0, 0);
            case Kind.Scale: return tr.localScale;
            case Kind.Alpha: return new Vector3(ReadColor().a, 0, 0);
            default: return from;
        }
    }

    Color ReadColor()
    {
        var graphic = target.GetComponent<Graphic>();
        if (graphic != null) return graphic.color;
        var sprite = target.GetComponent<SpriteRenderer>();
        if (sprite != null) return sprite.color;
        var text = target.GetComponent<TextMesh>();
        if (text != null) return text.color;
        var rend = target.GetComponent<Renderer>();
        return rend != null ? rend.material.color : Color.white;
    }

    void WriteColor(Color c, bool alphaOnly)
    {
        var graphic = target.GetComponent<Graphic>();
        if (graphic != null) graphic.color = alphaOnly ? WithAlpha(graphic.color, c.a) : c;
        var sprite = target.GetComponent<SpriteRenderer>();
        if (sprite != null) sprite.color = alphaOnly ? WithAlpha(sprite.color, c.a) : c;
        var text = target.GetComponent<TextMesh>();
        if (text != null) text.color = alphaOnly ? WithAlpha(text.color, c.a) : c;
        var rend = target.GetComponent<Renderer>();
        if (rend != null && sprite == null) rend.material.color = alphaOnly ? WithAlpha(rend.material.color, c.a) : c;
    }

    static Color WithAlpha(Color c, float a) { c.a = a; return c; }

    void Apply(float e)
    {
        Vector3 v = Vector3.LerpUnclamped(from, to, e);
        Transform tr = target ? target.transform : null;
        switch (kind)
        {
            case Kind.MoveLocal: tr.localPosition = v; break;
            case Kind.MoveX: tr.localPosition = new Vector3(v.x, tr.localPosition.y, tr.localPosition.z); break;
            case Kind.MoveY: tr.position = new Vector3(tr.position.x, v.x, tr.position.z); break;
            case Kind.MoveLocalY: tr.localPosition = new Vector3(tr.localPosition.x, v.x, tr.localPosition.z); break;
            case Kind.Scale: tr.localScale = v; break;
            case Kind.Alpha: WriteColor(new Color(0, 0, 0, v.x), true); break;
            case Kind.Color: WriteColor(Color.Lerp(fromColor, toColor, e), false); break;
            case Kind.Value: if (onUpdate != null) onUpdate(v.x); break;
        }
    }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween updater;

    /// <summary>
    /// The pool size is ignored and nothing is set up here. In LeanTween, init sizes the tween pool
    /// and creates the updater object; here the first tween added creates the updater.
    /// </summary>
    public static void init(int maxSimultaneousTweens) { }

    static LTDescr Add(LTDescr d)
    {
        if (!updater)
        {
            // The updater went with the last scene, and its tweens with it.
            tweens.Clear();
            // Unlike LeanTween, whose ~LeanTween object is kept across scene loads, this updater
            // is an ordinary scene object. Tweens still running when a scene loads are therefore
            // dropped, and their onComplete callbacks never run.
            updater = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        tweens.Add(d);
        return d;
    }

    static LTDescr Tween(LTDescr.Kind kind, GameObject target, Vector3 to, float time)
    {
        return Add(new LTDescr { kind = kind, target = target, to = to, duration = time });
    }

    void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
            if (!d.Update()) tweens.Remove(d);
    }

    public static LTDescr move(RectTransform rect, Vector3 to, float time) { return Tween(LTDescr.Kind.MoveLocal, rect.gameObject, to, time); }
    public static LTDescr moveX(RectTransform rect, float to, float time) { return Tween(LTDescr.Kind.MoveX, rect.gameObject, new Vector3(to, 0, 0), time); }
    public static LTDescr moveY(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.MoveY, gameObject, new Vector3(to, 0, 0), time); }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Tween(LTDescr.Kind.MoveLocal, gameObject, to, time); }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.MoveLocalY, gameObject, new Vector3(to, 0, 0), time); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Tween(LTDescr.Kind.Scale, gameObject, to, time); }
    public static LTDescr scale(RectTransform rect, Vector3 to, float time) { return scale(rect.gameObject, to, time); }
    public static LTDescr alpha(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Alpha, gameObject, new Vector3(to, 0, 0), time); }
    public static LTDescr alpha(RectTransform rect, float to, float time) { return alpha(rect.gameObject, to, time); }
    public static LTDescr textAlpha(RectTransform rect, float to, float time) { return alpha(rect.gameObject, to, time); }

    public static LTDescr color(RectTransform rect, Color to, float time)
    {
        LTDescr d = Tween(LTDescr.Kind.Color, rect.gameObject, Vector3.zero, time);
        d.toColor = to;
        return d;
    }

    public static LTDescr textColor(RectTransform rect, Color to, float time) { return color(rect, to, time); }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Tween(LTDescr.Kind.Value, gameObject, new Vector3(to, 0, 0), time).setFrom(from);
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(new LTDescr { kind = LTDescr.Kind.Call, duration = delayTime, onComplete = callback });
    }

    public static void cancel(GameObject gameObject) { Cancel(d => d.target == gameObject); }
    public static void cancel(int id) { Cancel(d => d.id == id); }
    public static void cancelAll() { Cancel(d => true); }

    static void Cancel(Predicate<LTDescr> match)
    {
        foreach (LTDescr d in tweens) if (match(d)) d.cancelled = true;
        tweens.RemoveAll(match);
    }
}
