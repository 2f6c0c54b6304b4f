using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not itself a MonoBehaviour (the hot-update layer's components,
/// static helpers). It lives on an object of its own that survives scene loads, made on first use.
/// </summary>
public class StartCoroutineManager : MonoBehaviour
{
    private static StartCoroutineManager m_Inst = null;

    public static StartCoroutineManager inst
    {
        get
        {
            if (m_Inst == null)
            {
                GameObject go = new GameObject("StartCoroutineManager");
                DontDestroyOnLoad(go);
                m_Inst = go.AddComponent<StartCoroutineManager>();
            }
            return m_Inst;
        }
    }

    void OnDestroy()
    {
        if (m_Inst == this)
        {
            m_Inst = null;
        }
    }

    public Coroutine ProcessFun(IEnumerator routine)
    {
        return StartCoroutine(routine);
    }

    public void StopFun(IEnumerator routine)
    {
        StopCoroutine(routine);
    }

    public void RemoveCoroute(IEnumerator routine)
    {
        StopFun(routine);
    }
}
