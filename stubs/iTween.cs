// Stand-in for the iTween animation library: each tween is an iTween component on the tweened
// object that moves, scales or rotates it linearly over frames, optionally ping-ponging for ever,
// and at the end sets the exact target and sends its oncomplete message.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    string kind, onComplete;
    GameObject onCompleteTarget;
    Vector3 from, to;
    float duration, elapsed;
    bool isLocal, pingPong, paused;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "MoveTo", args);
    public static void MoveTo(GameObject target, Vector3 position, float time) => Launch(target, "MoveTo", Axes(position, time));
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "ScaleTo", args);
    public static void ScaleBy(GameObject target, Hashtable args) => Launch(target, "ScaleBy", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "RotateTo", args);
    public static void RotateTo(GameObject target, Vector3 rotation, float time) => Launch(target, "RotateTo", Axes(rotation, time));
    public static void Pause(GameObject target, string type) => SetPaused(target, type, true);
    public static void Resume(GameObject target, string type) => SetPaused(target, type, false);

    static Hashtable Axes(Vector3 v, float time) => Hash("x", v.x, "y", v.y, "z", v.z, "time", time);

    static void SetPaused(GameObject target, string type, bool value)
    {
        foreach (var t in target.components.OfType<iTween>().Where(t => string.Equals(t.kind, type, StringComparison.OrdinalIgnoreCase))) t.paused = value;
    }

    /// <summary>Starts a tween from the object's current value; it replaces a running one of the same kind.</summary>
    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (var old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) Destroy(old);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.isLocal = args["islocal"] is bool local && local;
        tween.pingPong = args["looptype"] is LoopType loop && loop == LoopType.pingPong;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.from = tween.Value;
        float Axis(string key, float current) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
        if (kind == "ScaleBy")
        {
            tween.to = new Vector3(tween.from.x * Axis("x", 1f), tween.from.y * Axis("y", 1f), tween.from.z * Axis("z", 1f));
        }
        else
        {
            tween.to = new Vector3(Axis("x", tween.from.x), Axis("y", tween.from.y), Axis("z", tween.from.z));
        }
    }

    Vector3 Value
    {
        get
        {
            switch (kind)
            {
                case "MoveTo": return isLocal ? transform.localPosition : transform.position;
                case "RotateTo": return transform.localRotation.eulerAngles;
                default: return transform.localScale;
            }
        }
        set
        {
            switch (kind)
            {
                case "MoveTo":
                    if (isLocal) transform.localPosition = value; else transform.position = value;
                    break;
                case "RotateTo": transform.localRotation = Quaternion.Euler(value.x, value.y, value.z); break;
                default: transform.localScale = value; break;
            }
        }
    }

    void Update()
    {
        if (paused) return;
        elapsed += Engine.DeltaTime;
        float t = duration <= 0f ? 1f : elapsed / duration;
        if (pingPong)
        {
            t %= 2f;
            if (t > 1f) t = 2f - t;
        }
        else if (t >= 1f)
        {
            Value = to;
            Destroy(this);
            if (onComplete != null) Engine.Send(onCompleteTarget, onComplete);
            return;
        }
        Value = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
    }
}
