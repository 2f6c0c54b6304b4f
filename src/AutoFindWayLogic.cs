using Games.GlobeDefine;
using UnityEngine;

/// <summary>
/// Moves the route-finding panel up while an emoticon or bubble chat panel is open, so the two do
/// not overlap.
/// </summary>
public class AutoFindWayLogic:ComponentBase
{
    public GameObject m_AutoFindWayPanel = null;

    public override void Awake()
    {
        m_AutoFindWayPanel =rootTransform.Find("GameObject/GameObject").gameObject;

        // These two stay registered for the whole life of the component, so the chat listener can
        // be added when this object is shown.
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleOnDisable, HandleOnDisable);
    }
    private void HandleOnEnable(string str)
    {
        if (false == IsEqualObjName(str))
            return;
        // Each open adds 110 and each close subtracts 110, so the panel only returns to its start
        // if every open is matched by exactly one close.
        CEventManager.Instance.RegisterEvent<bool, EMainChatBtnOpt>(EEventType.MainChatBtn_Opt, MainChatBtnOpt);
    }
    private void HandleOnDisable(string str)
    {
        if (false == IsEqualObjName(str))
            return;
        // The chat listener stays registered while this object is hidden, so a panel closed then
        // still takes its 110 off; Dispose removes it.
    }

    public override void Dispose()
    {
        // Removes the chat listener before the enable and disable listeners go away; without this
        // step it would stay registered after disposal.
        CEventManager.Instance.UnRegisterEvent<bool, EMainChatBtnOpt>(EEventType.MainChatBtn_Opt, MainChatBtnOpt);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleOnDisable, HandleOnDisable);
    }

    private void MainChatBtnOpt(bool bIsOpen, EMainChatBtnOpt eType)
    {
        switch (eType)
        {
            case EMainChatBtnOpt.Emoticon:
                if (bIsOpen)
                {
                    // Emoticon and Bubble use the same 110 offset. If both are open the panel ends
                    // up 220 higher.
                    m_AutoFindWayPanel.transform.localPosition += new Vector3(0f, 110f, 0f);
                }
                else
                {
                    m_AutoFindWayPanel.transform.localPosition -= new Vector3(0f, 110f, 0f);
                }
                break;
            case EMainChatBtnOpt.Bubble:
                if (bIsOpen)
                {
                    m_AutoFindWayPanel.transform.localPosition += new Vector3(0f, 110f, 0f);
                }
                else
                {
                    m_AutoFindWayPanel.transform.localPosition -= new Vector3(0f, 110f, 0f);
                }
                break;
            default: break;
        }

    }
}
