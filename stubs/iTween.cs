// Stand-in for iTween: MoveTo and ScaleTo wait their delay, move or scale linearly over their time
// (world or local position, per islocal), then send oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Hashtable mArgs;
    private bool mScale;
    private Vector3 mFrom, mTo;
    private float mElapsed;
    private bool mBegun;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    private static void Launch(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mArgs = args;
        tween.mScale = scale;
        tween.mTo = (Vector3)args[scale ? "scale" : "position"];
    }

    private float Arg(string key, float fallback)
    {
        return mArgs.ContainsKey(key) ? Convert.ToSingle(mArgs[key]) : fallback;
    }

    private bool IsLocal
    {
        get { return mScale || (mArgs.ContainsKey("islocal") && (bool)mArgs["islocal"]); }
    }

    private Vector3 Value
    {
        get { return mScale ? transform.localScale : IsLocal ? transform.localPosition : transform.position; }
        set
        {
            if (mScale) transform.localScale = value;
            else if (IsLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        float delay = Arg("delay", 0f), time = Arg("time", 1f);
        if (mElapsed < delay) return;
        if (!mBegun)
        {
            mBegun = true;
            mFrom = Value;
        }
        // Interpolates linearly and ignores any easetype argument, unlike iTween, whose default
        // easetype is easeOutExpo.
        float factor = time > 0 ? Math.Min(1f, (mElapsed - delay) / time) : 1f;
        Value = Vector3.Lerp(mFrom, mTo, factor);
        if (factor < 1f) return;
        // A finished tween only disables itself and stays on the object, whereas iTween destroys
        // its component when it completes.
        enabled = false;
        if (mArgs.ContainsKey("oncomplete"))
            ((GameObject)(mArgs["oncompletetarget"] ?? gameObject)).SendMessage((string)mArgs["oncomplete"]);
    }
}
