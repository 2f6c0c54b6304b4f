/*
 * A timed description panel that listens for OpenDescUI. OnShowUI fires that event with a
 * description id, a duration in seconds and an end callback, and Init uses them to set the label
 * and an end time. Update closes the panel once that time passes. Disabling the panel unregisters
 * the listener and runs the callback.
 */
using System;
using UnityEngine;

public class SpecialFittingUILogic : ComponentBase 
{
    public delegate void OnEnd();
    UILabel Desc;

    GameObject CloseBtn;

    OnEnd onEnd;

    float m_EndTime = 0;
    public override void Awake()
    {
        Desc = rootTransform.Find("Bottom/Desc").GetComponent<UILabel>();
        CloseBtn = rootTransform.Find("Top/CloseBtn").gameObject;
        EventDelegate.Add(rootTransform.Find("SkipBtn").GetComponent<UIButton>().onClick, OnSkipBtnClick);
        EventDelegate.Add(CloseBtn.GetComponent<UIButton>().onClick, this.OnCloseBtnClick);

        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();
        Desc = null;
        CloseBtn = null;
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int, float, OnEnd>(EEventType.OpenDescUI, this.Init);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int, float, OnEnd>(EEventType.OpenDescUI, this.Init);
        if (onEnd != null) onEnd();
    }
    
    void Init(int nDescId, float fTime, OnEnd delEnd)
    {
        UIManager.SetLabel(Desc, StrDictionary.GetClientDictionaryString("#{" + nDescId + "}"));
        onEnd = delEnd;
        m_EndTime = Time.time + fTime;
    }

    public override void Update()
    {
        // m_EndTime starts at 0 and becomes -1 on close, so the timer runs only between Init and
        // the first close.
        if (m_EndTime > 0 && m_EndTime < Time.time)
        {
            OnCloseBtnClick();
        }
    }

    public void OnCloseBtnClick()
    {
        m_EndTime = -1;
        UIManager.CloseUI(336);
    }

    public void OnSkipBtnClick()
    {
        CloseBtn.SetActive(true);
    }

    public static void OnShowUI(bool bSucc, System.Object[] param)
    {
        if (!bSucc) return;
        // param must hold a boxed int, a boxed float and an OnEnd, in that order. Other types make
        // the casts throw, except that a wrong third item becomes null.
        CEventManager.Instance.FireEvent<int, float, OnEnd>(EEventType.OpenDescUI, (int)param[0],(float)param[1], param[2] as OnEnd);
    }
}
