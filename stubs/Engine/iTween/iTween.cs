// Stand-in for the iTween plug-in: MoveTo/MoveAdd (also along a path), ScaleTo, RotateTo, PunchRotation and
// ValueTo tween a target over the simulated clock; keys are case-insensitive. When a tween ends (a loop
// never ends) it sends oncomplete to oncompletetarget (default: the tweened object) with oncompleteparams.
// A tween begins when its delay is over: it takes its start values then, sends onstart, and ends the tween of
// the same kind that runs on its target.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, linear, easeInBack, easeInOutBack, easeInElastic, easeOutElastic }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Rotate, Punch, Value }
    Kind kind;
    Hashtable args;
    Vector3[] points;
    Vector3 from, to;
    bool local, started, add;
    float time, delay, elapsed;
    /// <summary>
    /// A missing easetype gives easeOutQuad in this stub, unlike iTween, whose default ease is
    /// easeOutExpo.
    /// </summary>
    EaseType ease = EaseType.easeOutQuad;
    LoopType loop;
    string tweenName;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
    public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch, true); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }
    public static void Stop(GameObject target) { foreach (var t in target.GetComponents<iTween>()) Destroy(t); }
    public static void StopByName(GameObject target, string name) { foreach (var t in target.GetComponents<iTween>().Where(t => t.tweenName == name)) Destroy(t); }

    static float F(object o) { return Convert.ToSingle(o); }

    static void Launch(GameObject target, Hashtable raw, Kind kind, bool add)
    {
        var args = new Hashtable();
        foreach (DictionaryEntry e in raw) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        var t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.time = args.ContainsKey("time") ? F(args["time"]) : 1;
        t.delay = args.ContainsKey("delay") ? F(args["delay"]) : 0;
        if (args["easetype"] is EaseType ease) t.ease = ease;
        if (args["looptype"] is LoopType loop) t.loop = loop;
        t.tweenName = args["name"] as string;
        t.local = args["islocal"] is bool l && l;
        t.add = add;
    }

    void Begin()
    {
        started = true;
        if (kind == Kind.Value)
        {
            // ValueTo here converts from and to to single numbers, while iTween also tweens
            // vectors, colors and rects.
            from = new Vector3(F(args["from"]), 0, 0);
            to = new Vector3(F(args["to"]), 0, 0);
        }
        else
        {
            foreach (var old in GetComponents<iTween>().Where(o => o != this && o.started && o.kind == kind)) Destroy(old);
            var tr = transform;
            from = kind == Kind.Move ? (local ? tr.localPosition : tr.position) : kind == Kind.Scale ? tr.localScale : tr.localEulerAngles;
            Vector3 goal = add ? Vector3.zero : from;
            if (args["position"] is Vector3 p) goal = p;
            for (int i = 0; i < 3; i++)
                if (args.ContainsKey("xyz".Substring(i, 1))) goal[i] = F(args["xyz".Substring(i, 1)]);
            to = add ? (kind == Kind.Punch ? goal : from + goal) : goal;
            if (kind == Kind.Move && args["path"] is IEnumerable path)
                points = new[] { from }.Concat(path.Cast<object>().Select(o => o is Transform pt ? pt.position : (Vector3)o)).ToArray();
        }
        Message("onstart", "onstarttarget", "onstartparams");
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!started) Begin();
        float span = elapsed - delay, u = time <= 0 ? 1 : span / time;
        if (loop != LoopType.none) { float k = u % 2; u = loop == LoopType.loop ? u % 1 : k > 1 ? 2 - k : k; }
        Apply(Math.Min(u, 1));
        // Only ValueTo tweens send onupdate here, carrying the eased number. iTween also sends
        // onupdate on every frame of move, scale and rotate tweens.
        if (kind == Kind.Value) Message("onupdate", "onupdatetarget", from.x + (to.x - from.x) * Ease(Math.Min(u, 1)));
        if (loop == LoopType.none && span >= time)
        {
            Destroy(this);
            Message("oncomplete", "oncompletetarget", args["oncompleteparams"]);
        }
    }

    void Apply(float u)
    {
        var tr = transform;
        float e = Ease(u);
        switch (kind)
        {
            case Kind.Move:
                Vector3 v = points == null ? from + (to - from) * e : Along(e);
                if (local) tr.localPosition = v; else tr.position = v;
                break;
            case Kind.Scale: tr.localScale = from + (to - from) * e; break;
            case Kind.Rotate: tr.localEulerAngles = from + (to - from) * e; break;
            case Kind.Punch: tr.localEulerAngles = from + to * ((float)Math.Sin(u * Math.PI * 6) * (1 - u)); break;
        }
    }

    Vector3 Along(float u)
    {
        // Path points are joined by straight segments, each taking an equal share of the eased
        // time. iTween instead follows a Catmull-Rom curve through them.
        float f = Mathf.Clamp01(u) * (points.Length - 1);
        int i = Math.Min((int)f, points.Length - 2);
        return Vector3.Lerp(points[i], points[i + 1], f - i);
    }

    float Ease(float u)
    {
        switch (ease)
        {
            case EaseType.linear: return u;
            case EaseType.easeInQuad: return u * u;
            case EaseType.easeInBack: return u * u * (2.70158f * u - 1.70158f);
            case EaseType.easeInOutBack: return u < .5f ? 2 * u * u * (3.5949f * 2 * u - 2.5949f) : 1 - 2 * (1 - u) * (1 - u) * (3.5949f * 2 * (1 - u) - 2.5949f);
            case EaseType.easeInElastic: return u <= 0 || u >= 1 ? u : -(float)(Math.Pow(2, 10 * (u - 1)) * Math.Sin((u - 1.075) * 2 * Math.PI / 0.3));
            case EaseType.easeOutElastic: return u <= 0 || u >= 1 ? u : (float)(Math.Pow(2, -10 * u) * Math.Sin((u - 0.075) * 2 * Math.PI / 0.3) + 1);
            default: return 1 - (1 - u) * (1 - u);
        }
    }

    void Message(string key, string targetKey, object value)
    {
        if (!(args[key] is string method)) return;
        var target = args[targetKey] as GameObject ?? gameObject;
        if (target != null) target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
