// Stand-in for iTween (the tween library): sets the end value at once and sends "onupdate"/"oncomplete" on a later frame.
using System;
using System.Collections;
using UnityEngine;

// Each call leaves an iTween component on the target; on the first frame after the tween's delay and time have
// passed it sends "onupdate" (ValueTo, with the end value) and "oncomplete", and goes.
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutBack,
        easeOutCirc,
        easeInOutExpo
    }

    public enum LoopType
    {
        none,
        loop
    }

    Hashtable args;
    object endValue;
    float due;
    int startFrame;
    bool looping;
    bool done;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Args("position", position, "time", time));
    }

    // Keys: position, path (Vector3[] or Transform[]), x, y, z, islocal, time or speed, delay.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        args = Clean(args);
        bool local = Bool(args, "islocal");
        Transform t = target.transform;
        Vector3 start = local ? t.localPosition : t.position;
        Vector3[] points;
        if (args.Contains("path"))
        {
            points = Points(args["path"], local);
        }
        else
        {
            Vector3 end = args.Contains("position") ? Point(args["position"], local) : start;
            points = new Vector3[] { Axes(args, end) };
        }
        if (points.Length == 0)
        {
            points = new Vector3[] { start };
        }
        float length = 0f;
        Vector3 from = start;
        foreach (Vector3 p in points)
        {
            length += Vector3.Distance(from, p);
            from = p;
        }
        if (local)
        {
            t.localPosition = from;
        }
        else
        {
            t.position = from;
        }
        Launch(target, args, length);
    }

    // Keys: amount or x, y, z; time or speed, delay.
    public static void MoveAdd(GameObject target, Hashtable args)
    {
        args = Clean(args);
        Vector3 amount = Amount(args);
        target.transform.position = target.transform.position + amount;
        Launch(target, args, Vector3.Distance(Vector3.zero, amount));
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Args("scale", scale, "time", time));
    }

    // Keys: scale (Vector3 or Transform), x, y, z; time or speed, delay.
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        args = Clean(args);
        Transform t = target.transform;
        Vector3 start = t.localScale;
        Vector3 end = start;
        if (args["scale"] is Transform other)
        {
            end = other.localScale;
        }
        else if (args["scale"] is Vector3 scale)
        {
            end = scale;
        }
        end = Axes(args, end);
        t.localScale = end;
        Launch(target, args, Vector3.Distance(start, end));
    }

    // Keys: amount or x, y, z (degrees); islocal; time or speed, delay; loopType.
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        args = Clean(args);
        Vector3 amount = Amount(args);
        Transform t = target.transform;
        if (Bool(args, "islocal"))
        {
            t.localEulerAngles = t.localEulerAngles + amount;
        }
        else
        {
            t.eulerAngles = t.eulerAngles + amount;
        }
        Launch(target, args, Vector3.Distance(Vector3.zero, amount));
    }

    // Fades the target's renderers, which the engine stand-in does not draw: only the callbacks follow.
    public static void FadeTo(GameObject target, Hashtable args)
    {
        Launch(target, Clean(args), 0f);
    }

    // Keys: from, to, onupdate (sent the "to" value), time, delay.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        args = Clean(args);
        iTween tween = Launch(target, args, 0f);
        tween.endValue = args["to"];
    }

    // Punches and shakes end where they began: only the callbacks follow.
    public static void PunchPosition(GameObject target, Hashtable args)
    {
        Launch(target, Clean(args), 0f);
    }

    public static void PunchRotation(GameObject target, Hashtable args)
    {
        Launch(target, Clean(args), 0f);
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Launch(target, Clean(args), 0f);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, Clean(args), 0f);
    }

    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        Launch(target, Clean(args), 0f);
    }

    public static void ShakeScale(GameObject target, Hashtable args)
    {
        Launch(target, Clean(args), 0f);
    }

    // Stops the target's tweens: their callbacks are not sent.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.done = true;
            Destroy(tween);
        }
    }

    void Update()
    {
        if (done || looping || Time.frameCount <= startFrame || Time.time < due)
        {
            return;
        }
        done = true;
        Destroy(this);
        Send("onupdate", endValue);
        Send("oncomplete", args["oncompleteparams"]);
    }

    // Sends the message named under key to key + "target", or else to this object.
    void Send(string key, object value)
    {
        string method = args[key] as string;
        if (string.IsNullOrEmpty(method))
        {
            return;
        }
        GameObject receiver = args[key + "target"] as GameObject;
        if (ReferenceEquals(receiver, null))
        {
            receiver = gameObject;
        }
        if (receiver != null)
        {
            receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    // The tween's time is "time", or its distance over "speed", or one second; a looping tween has no end.
    static iTween Launch(GameObject target, Hashtable args, float distance)
    {
        float time = 1f;
        if (args.Contains("time"))
        {
            time = Float(args, "time");
        }
        else if (args.Contains("speed") && Float(args, "speed") > 0f)
        {
            time = distance / Float(args, "speed");
        }
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.due = Time.time + Float(args, "delay") + time;
        tween.startFrame = Time.frameCount;
        tween.looping = args.Contains("looptype") && !LoopType.none.Equals(args["looptype"]);
        return tween;
    }

    static Hashtable Args(params object[] pairs)
    {
        var args = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            args[pairs[i]] = pairs[i + 1];
        }
        return args;
    }

    // iTween reads its keys in any case: they are kept in lower case.
    static Hashtable Clean(Hashtable args)
    {
        var clean = new Hashtable();
        foreach (DictionaryEntry e in args)
        {
            clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        }
        return clean;
    }

    static float Float(Hashtable args, string key)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : 0f;
    }

    static bool Bool(Hashtable args, string key)
    {
        return args.Contains(key) && Convert.ToBoolean(args[key]);
    }

    // "amount" or the x, y, z keys.
    static Vector3 Amount(Hashtable args)
    {
        return args["amount"] is Vector3 amount ? amount : Axes(args, Vector3.zero);
    }

    // The x, y, z keys replace those axes of v.
    static Vector3 Axes(Hashtable args, Vector3 v)
    {
        if (args.Contains("x"))
        {
            v.x = Float(args, "x");
        }
        if (args.Contains("y"))
        {
            v.y = Float(args, "y");
        }
        if (args.Contains("z"))
        {
            v.z = Float(args, "z");
        }
        return v;
    }

    static Vector3 Point(object p, bool local)
    {
        if (p is Transform t)
        {
            return local ? t.localPosition : t.position;
        }
        return p is Vector3 v ? v : Vector3.zero;
    }

    static Vector3[] Points(object path, bool local)
    {
        var list = path as IList;
        if (list == null)
        {
            return new Vector3[0];
        }
        var points = new Vector3[list.Count];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = Point(list[i], local);
        }
        return points;
    }
}
