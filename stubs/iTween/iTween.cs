// Stands in for iTween, the tweening library of the Unity asset store (written from its callers in
// src/): Hash builds the argument table from name/value pairs; ValueTo moves a number from "from" to
// "to" over "time" seconds, "delay" seconds after it is started, on the engine's frame loop, and sends
// each value to the "onupdate" method of the target's scripts (SendMessage semantics). The value
// moves linearly.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private float m_From;
    private float m_To;
    private float m_Time;
    private float m_Delay;
    private string m_OnUpdate;
    private float m_Elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length; i += 2)
        {
            table.Add(args[i], args[i + 1]);
        }
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
        {
            return;
        }
        if (!args.Contains("from") || !args.Contains("to") || !args.Contains("onupdate"))
        {
            Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.m_From = Convert.ToSingle(args["from"]);
        tween.m_To = Convert.ToSingle(args["to"]);
        tween.m_OnUpdate = (string)args["onupdate"];
        tween.m_Time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_Delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
    }

    void Update()
    {
        if (m_Delay > 0f)
        {
            m_Delay -= Time.deltaTime;
            return;
        }
        m_Elapsed += Time.deltaTime;
        float t = m_Time > 0f ? Mathf.Clamp01(m_Elapsed / m_Time) : 1f;
        float value = m_From + (m_To - m_From) * t;
        Messages.Send(gameObject, m_OnUpdate, value, true);
        if (t >= 1f)
        {
            Destroy(this);
        }
    }
}
