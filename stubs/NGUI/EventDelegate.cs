// Replaces NGUI's EventDelegate (written from its callers in src/): a callback, or a method of a
// MonoBehaviour named by string with parameters, or a method that a prefab names (its view), kept in
// the List<EventDelegate> fields of the widgets (UIButton.onClick, UIToggle.onChange,
// UITweener.onFinished ...) and run by Execute. Saved with a prefab, only the method a prefab names
// is copied by Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // A value handed to a method called by name; the element type of EventDelegate.parameters.
    public class Parameter
    {
        public object obj;

        public Parameter()
        {
        }

        public Parameter(object value)
        {
            obj = value;
        }
    }

    private Callback m_Callback;
    private MonoBehaviour m_Target;
    private MethodInfo m_Method;
    private Parameter[] m_Parameters;
    // a method a prefab names: Script.Method, called on the first script of that name from the holder up
    [SerializeField] private GameObject mHolder;
    [SerializeField] private string mScript;
    [SerializeField] private string mMethodName;

    public EventDelegate(Callback call)
    {
        m_Callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        m_Target = target;
        if (target != null && !string.IsNullOrEmpty(methodName))
        {
            m_Method = target.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }
        int count = m_Method != null ? m_Method.GetParameters().Length : 0;
        m_Parameters = new Parameter[count];
        for (int i = 0; i < count; ++i)
        {
            m_Parameters[i] = new Parameter();
        }
    }

    internal EventDelegate(GameObject holder, string script, string methodName)
    {
        mHolder = holder;
        mScript = script;
        mMethodName = methodName;
    }

    // One slot for each parameter of the method named at construction (none for a callback).
    public Parameter[] parameters
    {
        get
        {
            if (m_Parameters == null)
            {
                m_Parameters = new Parameter[0];
            }
            return m_Parameters;
        }
    }

    private void Execute()
    {
        if (m_Callback != null)
        {
            m_Callback();
        }
        else if (m_Method != null)
        {
            object[] args = new object[m_Parameters.Length];
            for (int i = 0; i < args.Length; ++i)
            {
                args[i] = m_Parameters[i] != null ? m_Parameters[i].obj : null;
            }
            m_Method.Invoke(m_Method.IsStatic ? null : m_Target, args);
        }
        else if (mScript != null && mHolder != null)
        {
            Views.Call(mHolder, mScript, mMethodName);
        }
    }

    private bool Matches(Callback call)
    {
        return m_Callback != null && m_Callback.Equals(call);
    }

    // Runs every delegate of the list in order.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        EventDelegate[] copy = list.ToArray();
        for (int i = 0; i < copy.Length; ++i)
        {
            if (copy[i] != null)
            {
                copy[i].Execute();
            }
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    // A callback already in the list is not added twice.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Matches(callback))
            {
                return list[i];
            }
        }
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null && ev != null && !list.Contains(ev))
        {
            list.Add(ev);
        }
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Matches(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
