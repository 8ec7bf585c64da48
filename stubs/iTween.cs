// Replacement for the iTween tweening library, which no registry serves: RotateTo turns the object
// to the given angles ("x", "y", "z"; the others stay) over "time" seconds, and Stop ends the turn.
// Only the linear ease, the one the scripts ask for.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Quaternion from, to;
    float time, elapsed;

    public static void RotateTo(GameObject target, Hashtable args)
    {
        var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        Vector3 angles = target.transform.rotation.eulerAngles;
        tween.to = Quaternion.Euler(args.Contains("x") ? Convert.ToSingle(args["x"]) : angles.x,
            args.Contains("y") ? Convert.ToSingle(args["y"]) : angles.y,
            args.Contains("z") ? Convert.ToSingle(args["z"]) : angles.z);
        tween.from = target.transform.rotation;
        tween.time = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
        tween.enabled = true;
    }

    public static void Stop(GameObject target)
    {
        var tween = target.GetComponent<iTween>();
        if (tween != null) tween.enabled = false;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.rotation = Quaternion.Slerp(from, to, elapsed / time);
        if (elapsed >= time) enabled = false;
    }
}
