// Replaces NGUI's EventDelegate (written from its callers in src/): a callback, or a method of a
// MonoBehaviour named by string with parameters, kept in the List<EventDelegate> fields of the
// widgets (UIButton.onClick, UIToggle.onChange, UITweener.onFinished ...) and run by Execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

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
    private string m_MethodName;
    private MethodInfo m_Method;
    private Parameter[] m_Parameters;

    internal bool oneShot;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        m_Callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        m_Target = target;
        m_MethodName = methodName;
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

    internal bool Execute()
    {
        if (m_Callback != null)
        {
            m_Callback();
            return true;
        }
        if (m_Method != null)
        {
            object[] args = new object[m_Parameters.Length];
            for (int i = 0; i < args.Length; ++i)
            {
                args[i] = m_Parameters[i] != null ? m_Parameters[i].obj : null;
            }
            m_Method.Invoke(m_Method.IsStatic ? null : m_Target, args);
            return true;
        }
        return false;
    }

    private bool Matches(Callback call)
    {
        return m_Callback != null && m_Callback.Equals(call);
    }

    public override bool Equals(object obj)
    {
        Callback call = obj as Callback;
        if (call != null)
        {
            return Matches(call);
        }
        EventDelegate other = obj as EventDelegate;
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (m_Callback != null)
        {
            return m_Callback.Equals(other.m_Callback);
        }
        return other.m_Callback == null && m_Target == other.m_Target && m_MethodName == other.m_MethodName;
    }

    public override int GetHashCode()
    {
        if (m_Callback != null)
        {
            return m_Callback.GetHashCode();
        }
        return m_MethodName != null ? m_MethodName.GetHashCode() : 0;
    }

    // Runs every delegate of the list in order; one-shot delegates are removed once run.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        EventDelegate[] copy = list.ToArray();
        for (int i = 0; i < copy.Length; ++i)
        {
            EventDelegate del = copy[i];
            if (del == null)
            {
                continue;
            }
            del.Execute();
            if (del.oneShot)
            {
                list.Remove(del);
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

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null)
        {
            return;
        }
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    // A callback already in the list is not added twice.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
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
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        Add(list, ev, ev != null && ev.oneShot);
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            if (ReferenceEquals(list[i], ev))
            {
                return;
            }
        }
        ev.oneShot = oneShot;
        list.Add(ev);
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
