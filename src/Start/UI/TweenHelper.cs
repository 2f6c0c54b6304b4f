using System;
using UnityEngine;

/// <summary>
/// Lets code that is not a MonoBehaviour hang a callback with parameters on a tween's onFinished:
/// an EventDelegate needs a MonoBehaviour's method, so this component holds the callback and
/// offers the method. The caller fills the delegate's parameters.
/// </summary>
public class TweenHelper : MonoBehaviour
{
    private Action<object> m_Event1 = null;
    private Action<object[]> m_Event2 = null;

    /// <summary>
    /// An EventDelegate with one parameter, handed to fun.
    /// </summary>
    public EventDelegate CreateEvent1(Action<object> fun)
    {
        m_Event1 = fun;
        return new EventDelegate(this, "OnEvent1");
    }

    /// <summary>
    /// An EventDelegate with six parameters, handed to fun as one array.
    /// </summary>
    public EventDelegate CreateEvent2(Action<object[]> fun)
    {
        m_Event2 = fun;
        return new EventDelegate(this, "OnEvent2");
    }

    private void OnEvent1(object param0)
    {
        if (m_Event1 != null)
        {
            m_Event1(param0);
        }
    }

    private void OnEvent2(object param0, object param1, object param2, object param3, object param4, object param5)
    {
        if (m_Event2 != null)
        {
            m_Event2(new object[] { param0, param1, param2, param3, param4, param5 });
        }
    }
}
