// Stand-in for iTween (outside code, a tweening library): a small replacement written from its
// callers, with only RotateBy and Hash. RotateBy turns the object by the given number of turns on
// each axis over the given time (1 s when none is given) after the given delay; 0 time turns it
// at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 _degrees;
    private float _time, _delay, _elapsed, _done;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void RotateBy(GameObject target, Vector3 amount, float time) =>
        RotateBy(target, Hash("amount", amount, "time", time));

    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 turns = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
        if (args.Contains("x")) turns.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) turns.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) turns.z = Convert.ToSingle(args["z"]);
        float time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        float delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        if (time <= 0 && delay <= 0)
        {
            target.transform.Rotate(turns * 360);
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween._degrees = turns * 360;
        tween._time = time;
        tween._delay = delay;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed < _delay) return;
        float done = _time <= 0 ? 1 : Mathf.Clamp01((_elapsed - _delay) / _time);
        transform.Rotate(_degrees * (done - _done));
        _done = done;
        if (done >= 1) Destroy(this);
    }
}
