// Stand-in for iTween (a tweening library for Unity): MoveTo moves an object linearly over the host's
// frames and then sends its oncomplete; Pause, Resume, Stop and Hash. Written from the scripts' calls; not iTween.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    float elapsed;
    bool begun, paused;
    Vector3 from, to;

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    /// <summary>Replaces the target's running move, unpaused: to "position" (Transform or Vector3) over "time" after "delay"; with no position it only waits.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var t = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        t.args = args;
        t.elapsed = 0;
        t.begun = t.paused = false;
    }

    public static void Stop(GameObject target)
    {
        var t = target.GetComponent<iTween>();
        if (t) Destroy(t);
    }

    public static void Pause() => Hold(true);
    public static void Resume() => Hold(false);

    static void Hold(bool value)
    {
        foreach (var t in Engine.objects.Select(o => o.GetComponent<iTween>()).Where(t => t)) t.paused = value;
    }

    float Number(string key) => args[key] == null ? 0 : Convert.ToSingle(args[key]);

    void Update()
    {
        if (args == null || paused) return;
        elapsed += Time.deltaTime;
        if (elapsed < Number("delay")) return;
        if (!begun)
        {
            begun = true;
            from = to = transform.position;
            if (args["position"] is Transform t) to = t.position;
            else if (args["position"] is Vector3 v) to = v;
        }
        float time = Number("time");
        float k = time > 0 ? Mathf.Clamp((elapsed - Number("delay")) / time, 0, 1) : 1;
        transform.position = from + (to - from) * k;
        if (k < 1) return;
        var done = args;
        args = null;
        if (done["oncomplete"] is string message) gameObject.SendMessage(message);
    }
}
