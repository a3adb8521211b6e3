// Stand-in for iTween, the tween library: a small working replacement written from the game's calls,
// with only Hash, MoveTo (local x), ScaleTo (local scale y), ValueTo and Stop. Each tween is a
// component on the tweened object and moves frame by frame in scaled time, after any "delay".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuint, spring }

    Hashtable args;
    Action<float> apply;
    float from, to, delay, time, elapsed;

    // Keys are matched without case; values in pairs after their key.
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var t = target.transform;
        Add(target, args, t.localPosition.x, "x", v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var t = target.transform;
        Add(target, args, t.localScale.y, "y", v => t.localScale = new Vector3(t.localScale.x, v, t.localScale.z));
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        var onUpdate = Target(target, args, "onupdatetarget");
        Add(target, args, Number(args, "from", 0), "to", v => onUpdate.SendMessage((string)args["onupdate"], v));
    }

    // Ends every tween of that object where it stands.
    public static void Stop(GameObject target)
    {
        foreach (var c in target.components)
            if (c is iTween tween) tween.enabled = false;
    }

    static void Add(GameObject target, Hashtable args, float from, string toKey, Action<float> apply)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.apply = apply;
        tween.from = from;
        tween.to = Number(args, toKey, from);
        tween.delay = Number(args, "delay", 0);
        tween.time = Number(args, "time", 1);
    }

    static float Number(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    static GameObject Target(GameObject target, Hashtable args, string key) => args[key] as GameObject ?? target;

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float p = time > 0 ? Mathf.Clamp((elapsed - delay) / time, 0, 1) : 1;
        // The last update lands exactly on "to".
        apply(p < 1 ? from + (to - from) * Ease(p) : to);
        if (p < 1) return;
        enabled = false;
        if (args.ContainsKey("oncomplete"))
            Target(gameObject, args, "oncompletetarget").SendMessage((string)args["oncomplete"], null);
    }

    float Ease(float p)
    {
        switch (args["easetype"])
        {
            case EaseType.easeOutQuint: return 1 - MathF.Pow(1 - p, 5);
            // Overshoots, swings back and settles on the end value.
            case EaseType.spring: return 1 - MathF.Cos(p * MathF.PI * 2.5f) * MathF.Pow(1 - p, 2.2f);
            default: return p;
        }
    }
}
