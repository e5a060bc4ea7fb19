// Stand-in for the iTween plug-in (not its code): a small tweener. Each call adds a component to
// the tweened object that advances with the frames and removes itself when it ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only two ease types exist in this stub. iTween defines many more, and any of them but
    /// easeOutBack would run as linear here.
    /// </summary>
    public enum EaseType { linear, easeOutBack }

    enum Kind { Value, Scale, Rotate }

    Kind mKind;
    Hashtable mArgs;
    float mDelay, mTime, mElapsed;
    bool mStarted;
    Vector3 mFrom, mTo;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Tweens "from" to "to", handing each value to "onupdate" on "onupdatetarget".</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mKind = kind;
        tween.mArgs = args;
        tween.mTime = Number("time", 1f, args);
        tween.mDelay = Number("delay", 0f, args);
    }

    static float Number(string key, float fallback, Hashtable args)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    void Begin()
    {
        mStarted = true;
        if (mKind == Kind.Value)
        {
            mFrom = new Vector3(Number("from", 0f, mArgs), 0, 0);
            mTo = new Vector3(Number("to", 0f, mArgs), 0, 0);
        }
        else if (mKind == Kind.Scale)
        {
            mFrom = transform.localScale;
            // Only a Vector3 under "scale" is read; iTween also accepts a Transform there, or
            // separate x, y and z values.
            mTo = (Vector3)mArgs["scale"];
        }
        else
        {
            mFrom = transform.localEulerAngles;
            mTo = new Vector3(Number("x", mFrom.x, mArgs), Number("y", mFrom.y, mArgs), Number("z", mFrom.z, mArgs));
        }
    }

    float Ease(float t)
    {
        if (mArgs.ContainsKey("easetype") && (EaseType)mArgs["easetype"] == EaseType.easeOutBack)
        {
            const float s = 1.70158f;
            t -= 1;
            return t * t * ((s + 1) * t + s) + 1;
        }
        // With no easetype the tween is linear here, unlike iTween, whose default ease is
        // easeOutExpo.
        return t;
    }

    void Update()
    {
        if (mDelay > 0)
        {
            mDelay -= Time.deltaTime;
            return;
        }
        if (!mStarted)
            Begin();
        mElapsed += Time.deltaTime;
        float t = mTime <= 0 ? 1 : Mathf.Clamp01(mElapsed / mTime);
        Vector3 now = Vector3.LerpUnclamped(mFrom, mTo, Ease(t));
        if (mKind == Kind.Scale)
            transform.localScale = now;
        else if (mKind == Kind.Rotate)
            transform.localEulerAngles = now;
        else
        {
            GameObject target = mArgs.ContainsKey("onupdatetarget") ? (GameObject)mArgs["onupdatetarget"] : gameObject;
            object value = mArgs["from"] is int ? (object)(int)Math.Round(now.x) : now.x;
            target.SendMessage((string)mArgs["onupdate"], value);
        }
        if (t >= 1)
            Destroy(this);
    }
}
