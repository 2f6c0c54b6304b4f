/*
 * Displays the skill tip opened as UI 315, filling a name, description, condition, icon and world
 * position when the ChangeJobSkillTip_Init event fires. The handler for that event is registered
 * only while this panel is enabled. Registration follows OnEnablePanel and OnDisablePanel events
 * filtered by the root object's name, and Dispose removes all three registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;

public class ChangeJobSkillTip : ComponentBase
{
    public UILabel m_SkillName;
    public UILabel m_SkillDesc;
    public UILabel m_Condition;
    public UISprite m_Icon;
    public GameObject m_CloseBtn;

    public override void Awake()
    {
        List<GameObject> vList = GetAttrList().m_lstGameObj;
        m_SkillName = vList[0].GetComponent<UILabel>();
        m_SkillDesc = vList[1].GetComponent<UILabel>();
        m_Condition = vList[2].GetComponent<UILabel>();
        m_Icon = vList[3].GetComponent<UISprite>();
        m_CloseBtn = vList[4];

        UIEventListener.Get(m_CloseBtn).onClick = CloseTip;
        // Registers the Init handler at once, without waiting for an OnEnablePanel event for this
        // panel.
        HandleOnEnable(rootTransform.name); 
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnablePanel, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisablePanel, HandleOnDisable);
    }

    public void HandleOnEnable(string str)
    {
        // Events for other panels are ignored; only a name accepted by IsEqualObjName changes the
        // registration.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<string, string, string, string, Vector3>(EEventType.ChangeJobSkillTip_Init, Init);
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<string, string, string, string, Vector3>(EEventType.ChangeJobSkillTip_Init, Init);
    }

     

    public void CloseTip(GameObject m_Go)
    {
        UIManager.CloseUI(315);
    }

    public void Init(string vSkillName, string vDesc, string vCondition, string vIcon,Vector3 pos)
    { 
        m_SkillName.text = vSkillName;
        m_SkillDesc.text = vDesc;
        m_Condition.text = vCondition;
        m_Icon.spriteName = vIcon;
        // Moves the whole tip to the world position of the icon that was clicked.
        rootTransform.position = pos;
    }

    public override void Dispose()
    {
        HandleOnDisable(rootTransform.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnablePanel, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisablePanel, HandleOnDisable);
    }
 
}
