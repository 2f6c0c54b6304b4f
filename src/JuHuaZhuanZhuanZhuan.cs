/*
 * Shows or hides a spinner child named "NewJuHuaEffect" in response to the open and close events.
 * Awake finds the child, makes sure it has a NewJuHuaEffect component and subscribes. Dispose
 * unsubscribes before releasing the reference, so late events hit the null checks.
 */
using UnityEngine;
using Shark;
using Games.GlobeDefine;

public class JuHuaZhuanZhuanZhuan : ComponentBase
{
    public GameObject m_ZhuanObj;
    public float m_Speed = 500f;

    public override void Awake()
    {
        m_ZhuanObj = rootTransform.Find("NewJuHuaEffect").gameObject;
        CheckAndAddComp<NewJuHuaEffect>(m_ZhuanObj);
        // Overrides the field default of 500 with 200.
        m_Speed = 200f;
        OnEnable();
    }
    public override void Dispose()
    {
        OnDisable();
        m_ZhuanObj = null;
    }
    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.ET_OPEN_UIZHUANZHANJUHUA, OpenZhuanJuHua);
        CEventManager.Instance.RegisterEvent(EEventType.ET_CLOSE_UIZHUANZHANJUHUA, CloseZhuanJuHua);

    }
    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OPEN_UIZHUANZHANJUHUA, OpenZhuanJuHua);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_CLOSE_UIZHUANZHANJUHUA, CloseZhuanJuHua);

    }
    void OpenZhuanJuHua()
    {
        // Guarded because Dispose nulls the reference.
        if (m_ZhuanObj != null)
        {
            m_ZhuanObj.SetActive(true);
        }
    }
    void CloseZhuanJuHua()
    {
        if (m_ZhuanObj != null)
        {
            m_ZhuanObj.SetActive(false);
        }
    }
}
