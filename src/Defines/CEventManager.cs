/*
 * Routes game events from senders to listeners through one shared instance, keyed by EEventType.
 * RegisterEvent and UnRegisterEvent add or drop a delegate in the list for that event. FireEvent
 * takes a snapshot of that list, keeps only the delegates whose type matches the fired values, and
 * calls them in order. Listeners of several MyEventHandler types can share one event type, and
 * each FireEvent overload reaches only the listeners of its own type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The game's event hub. A listener registers for an event with a MyEventHandler of the values the
/// event carries; FireEvent calls every listener of that event whose handler takes the fired
/// values, in the order they registered. A handler registered twice is one listener.
/// </summary>
public class CEventManager
{
    /// <summary>
    /// Created on first use of Instance and kept for the life of the process; Clear empties its
    /// listeners but keeps the object.
    /// </summary>
    private static CEventManager m_Instance;

    public static CEventManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CEventManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Holds one list per event type that has ever had a listener. A list may mix delegates of
    /// different MyEventHandler types. A list that RemoveListener empties stays in the dictionary.
    /// </summary>
    private readonly Dictionary<EEventType, List<Delegate>> m_dicListeners = new Dictionary<EEventType, List<Delegate>>();

    public void Clear()
    {
        m_dicListeners.Clear();
    }

    private void AddListener(EEventType eType, Delegate handler)
    {
        // A null handler is ignored, so it never reaches a list and is never invoked by FireEvent.
        if (handler == null)
        {
            return;
        }
        List<Delegate> list;
        if (!m_dicListeners.TryGetValue(eType, out list))
        {
            list = new List<Delegate>();
            m_dicListeners.Add(eType, list);
        }
        // Contains uses delegate equality (same type, method and target), so registering the same
        // method on the same object twice keeps one entry at its first position in the firing
        // order.
        if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }

    private void RemoveListener(EEventType eType, Delegate handler)
    {
        List<Delegate> list;
        // Removal also uses delegate equality, so a new delegate for the same method and target
        // removes the entry, but one with different type arguments does not. An unknown event or
        // handler is a no-op.
        if (handler != null && m_dicListeners.TryGetValue(eType, out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// The listeners of the event whose handler is a THandler, as they are when it fires: a
    /// listener that registers or leaves while the event runs changes the next firing, not this one.
    /// </summary>
    private List<THandler> GetListeners<THandler>(EEventType eType) where THandler : Delegate
    {
        // Copying into a new list is what makes the snapshot; looping over the stored list while a
        // handler registers or unregisters would make the List enumeration throw.
        List<THandler> handlers = new List<THandler>();
        List<Delegate> list;
        if (m_dicListeners.TryGetValue(eType, out list))
        {
            for (int i = 0; i < list.Count; i++)
            {
                // The as cast keeps only delegates of the fired type. Because MyEventHandler
                // parameters are contravariant, for reference types it also accepts a handler
                // declared with a base type: a MyEventHandler<object> listener receives
                // FireEvent<string> calls.
                THandler handler = list[i] as THandler;
                if (handler != null)
                {
                    handlers.Add(handler);
                }
            }
        }
        return handlers;
    }

    /// <summary>
    /// Each overload only fixes the delegate type, so the type arguments given here must equal
    /// those FireEvent infers. For example, a MyEventHandler&lt;long&gt; listener is skipped by
    /// FireEvent(eType, 5), which infers T1 = int.
    /// </summary>
    public void RegisterEvent(EEventType eType, MyEventHandler handler)
    {
        AddListener(eType, handler);
    }

    public void RegisterEvent<T1>(EEventType eType, MyEventHandler<T1> handler)
    {
        AddListener(eType, handler);
    }

    public void RegisterEvent<T1, T2>(EEventType eType, MyEventHandler<T1, T2> handler)
    {
        AddListener(eType, handler);
    }

    public void RegisterEvent<T1, T2, T3>(EEventType eType, MyEventHandler<T1, T2, T3> handler)
    {
        AddListener(eType, handler);
    }

    public void RegisterEvent<T1, T2, T3, T4>(EEventType eType, MyEventHandler<T1, T2, T3, T4> handler)
    {
        AddListener(eType, handler);
    }

    public void RegisterEvent<T1, T2, T3, T4, T5>(EEventType eType, MyEventHandler<T1, T2, T3, T4, T5> handler)
    {
        AddListener(eType, handler);
    }

    public void RegisterEvent<T1, T2, T3, T4, T5, T6>(EEventType eType, MyEventHandler<T1, T2, T3, T4, T5, T6> handler)
    {
        AddListener(eType, handler);
    }

    public void RegisterEvent<T1, T2, T3, T4, T5, T6, T7>(EEventType eType, MyEventHandler<T1, T2, T3, T4, T5, T6, T7> handler)
    {
        AddListener(eType, handler);
    }

    public void UnRegisterEvent(EEventType eType, MyEventHandler handler)
    {
        RemoveListener(eType, handler);
    }

    public void UnRegisterEvent<T1>(EEventType eType, MyEventHandler<T1> handler)
    {
        RemoveListener(eType, handler);
    }

    public void UnRegisterEvent<T1, T2>(EEventType eType, MyEventHandler<T1, T2> handler)
    {
        RemoveListener(eType, handler);
    }

    public void UnRegisterEvent<T1, T2, T3>(EEventType eType, MyEventHandler<T1, T2, T3> handler)
    {
        RemoveListener(eType, handler);
    }

    public void UnRegisterEvent<T1, T2, T3, T4>(EEventType eType, MyEventHandler<T1, T2, T3, T4> handler)
    {
        RemoveListener(eType, handler);
    }

    public void UnRegisterEvent<T1, T2, T3, T4, T5>(EEventType eType, MyEventHandler<T1, T2, T3, T4, T5> handler)
    {
        RemoveListener(eType, handler);
    }

    public void UnRegisterEvent<T1, T2, T3, T4, T5, T6>(EEventType eType, MyEventHandler<T1, T2, T3, T4, T5, T6> handler)
    {
        RemoveListener(eType, handler);
    }

    public void UnRegisterEvent<T1, T2, T3, T4, T5, T6, T7>(EEventType eType, MyEventHandler<T1, T2, T3, T4, T5, T6, T7> handler)
    {
        RemoveListener(eType, handler);
    }

    public void FireEvent(EEventType eType)
    {
        // An event with no listeners of this type does nothing. If a handler throws, the exception
        // leaves FireEvent and the listeners after it are not called for this firing.
        foreach (MyEventHandler handler in GetListeners<MyEventHandler>(eType))
        {
            handler();
        }
    }

    public void FireEvent<T1>(EEventType eType, T1 arg1)
    {
        foreach (MyEventHandler<T1> handler in GetListeners<MyEventHandler<T1>>(eType))
        {
            handler(arg1);
        }
    }

    public void FireEvent<T1, T2>(EEventType eType, T1 arg1, T2 arg2)
    {
        foreach (MyEventHandler<T1, T2> handler in GetListeners<MyEventHandler<T1, T2>>(eType))
        {
            handler(arg1, arg2);
        }
    }

    public void FireEvent<T1, T2, T3>(EEventType eType, T1 arg1, T2 arg2, T3 arg3)
    {
        foreach (MyEventHandler<T1, T2, T3> handler in GetListeners<MyEventHandler<T1, T2, T3>>(eType))
        {
            handler(arg1, arg2, arg3);
        }
    }

    public void FireEvent<T1, T2, T3, T4>(EEventType eType, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
    {
        foreach (MyEventHandler<T1, T2, T3, T4> handler in GetListeners<MyEventHandler<T1, T2, T3, T4>>(eType))
        {
            handler(arg1, arg2, arg3, arg4);
        }
    }

    public void FireEvent<T1, T2, T3, T4, T5>(EEventType eType, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
    {
        foreach (MyEventHandler<T1, T2, T3, T4, T5> handler in GetListeners<MyEventHandler<T1, T2, T3, T4, T5>>(eType))
        {
            handler(arg1, arg2, arg3, arg4, arg5);
        }
    }

    public void FireEvent<T1, T2, T3, T4, T5, T6>(EEventType eType, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
    {
        foreach (MyEventHandler<T1, T2, T3, T4, T5, T6> handler in GetListeners<MyEventHandler<T1, T2, T3, T4, T5, T6>>(eType))
        {
            handler(arg1, arg2, arg3, arg4, arg5, arg6);
        }
    }

    public void FireEvent<T1, T2, T3, T4, T5, T6, T7>(EEventType eType, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7)
    {
        foreach (MyEventHandler<T1, T2, T3, T4, T5, T6, T7> handler in GetListeners<MyEventHandler<T1, T2, T3, T4, T5, T6, T7>>(eType))
        {
            handler(arg1, arg2, arg3, arg4, arg5, arg6, arg7);
        }
    }
}
