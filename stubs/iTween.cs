// Stand-in for the iTween tweening plug-in: MoveTo and ScaleTo run as a component on the target,
// over "time" after "delay" (keys in any case), then send "oncomplete" to "oncompletetarget".
// A new tween of a kind replaces the one that runs on that object. Plain: no easing curves.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween lerps the transform from its value when the delay ends to the given x, y and z,
/// keeping any axis not named, then removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { easeInSine, easeInBack, easeInExpo }

    bool isMove;
    Hashtable args;
    float elapsed;
    bool running;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd last argument is dropped here, whereas iTween's Hash logs an error and returns
        // null.
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    static void Launch(GameObject target, Hashtable args, bool isMove)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.isMove == isMove)
            {
                old.enabled = false;
                Destroy(old);
            }
        iTween tween = target.AddComponent<iTween>();
        tween.isMove = isMove;
        tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
    }

    float Number(string key, float current)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
    }

    bool IsLocal
    {
        get { return args.ContainsKey("islocal") && (bool)args["islocal"]; }
    }

    Vector3 Current
    {
        get { return !isMove ? transform.localScale : IsLocal ? transform.localPosition : transform.position; }
        set
        {
            if (!isMove)
                transform.localScale = value;
            else if (IsLocal)
                transform.localPosition = value;
            else
                transform.position = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Number("delay", 0), time = Number("time", 1);
        if (elapsed < delay)
            return;
        if (!running)
        {
            running = true;
            from = Current;
        }
        Vector3 to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
        float progress = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
        Current = from + (to - from) * progress;
        if (progress < 1)
            return;
        enabled = false;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
        }
    }
}
