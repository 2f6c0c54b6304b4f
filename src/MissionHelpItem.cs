/*
 * Shows a floating hint beside a mission shortcut entry: an arrow, a sub-mission title or a
 * main-mission title. Init stores the entry, picks the visible child for the given state, and
 * calls Show. Show activates the hint only when the shortcut list reports the entry as visible and
 * highlighted. Update keeps the hint on the entry's anchor each frame. While enabled, it listens
 * for mission-state changes and hides itself once the highlighted mission is done or the entry is
 * gone.
 */
using DataCenter;
using Games.GlobeDefine;
using UnityEngine;
using ixlavo.hotfix;

public class MissionHelpItem : ComponentBase
{
    public enum EHelpState
    {
        Arrow,
        SubMissionDict,
        MainMissionDict
    }

    public UILabel m_Label;
    public GameObject m_Arrow;
    public GameObject m_Title;
    public GameObject m_MainMissionTitle;
    public UILabel m_MainMisLabel;
    public Transform m_Pos;
    MissionShortCutItem m_MissionShortCutItem;
    MissionShortCut m_MissionShortCut;
    public override void Awake()
    {
        SetAttributes();
        OnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<System.String>(EEventType.Event_ClickButtonDown, OnEnable);
        CEventManager.Instance.RegisterEvent<System.String>(EEventType.Event_ClickButtonUp, OnDisable);
    }

    void SetAttributes()
    {
        // Needs at least seven objects in this order, the last one holding the MissionShortCut
        // used for visibility checks.
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        m_Label = attr.m_lstGameObj[0].GetComponent<UILabel>();
        m_Arrow = attr.m_lstGameObj[1];
        m_Title = attr.m_lstGameObj[2];
        m_MainMissionTitle = attr.m_lstGameObj[3];
        m_MainMisLabel = attr.m_lstGameObj[4].GetComponent<UILabel>();
        m_Pos = attr.m_lstGameObj[5].transform;
        m_MissionShortCut = CheckAndAddComp<MissionShortCut>(attr.m_lstGameObj[6], false);
    }

    void OnEnable(System.String s)
    {
        if (!IsEqualObjName(s))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.Event_ShowMissionState, UpdateHelpItem);
    }

    void OnDisable(System.String s)
    {
        if (!IsEqualObjName(s))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_ShowMissionState, UpdateHelpItem);
    }

    public override void Dispose()
    {
        OnDisable(this.rootObj.name);
        if (m_MissionShortCutItem != null)
        {
            m_MissionShortCutItem.ProcessDispose();
        }
        m_MissionShortCutItem = null;
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonDown, OnEnable);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonUp, OnDisable);

    }
   
    void UpdateHelpItem()
    {
        // Hides the hint when there is no entry or no highlighted mission (-1), or when that
        // mission is finished.
        if (m_MissionShortCutItem != null && m_MissionShortCutItem.HLMissionId  != -1)
        {
            if (GameManager.gameManager.MissionManager.IsMissionHaveDone(m_MissionShortCutItem.HLMissionId))
            {
                rootObj.SetActive(false);
            }
        }
        else
        {
            rootObj.SetActive(false);
        }
    }
    public void Init(MissionShortCutItem vMissionShortCutItem, EHelpState eState, int nStrId)
    {
        m_MissionShortCutItem = vMissionShortCutItem;
        rootTransform.position = m_MissionShortCutItem.m_Pos.position;
        // Each state shows exactly one of the arrow, sub-title or main-title children and hides
        // the other two, then tries to show the hint.
        switch(eState) 
        {
            case EHelpState.Arrow:
                m_Title.SetActive(false) ;
                m_Arrow.SetActive(true);
                m_MainMissionTitle.SetActive(false);
                Show();
                break;
            case EHelpState.SubMissionDict:
                m_Title.SetActive(true);
                // The doubled braces escape to literal braces around the id. For example, 1200
                // becomes "#{1200}", a dictionary key in the same form as others in this code.
                m_Label.text = Utils.GetClientDictionaryString_WithNameSex(string.Format("#{{{0}}}", nStrId));
                m_Arrow.SetActive(false);
                m_MainMissionTitle.SetActive(false);
                Show();
                break;
            case EHelpState.MainMissionDict:
                m_Title.SetActive(false);
                m_Arrow.SetActive(false);
                m_MainMissionTitle.SetActive(true);
                m_MainMisLabel.text = Utils.GetClientDictionaryString_WithNameSex(string.Format("#{{{0}}}", nStrId));
                Show();
                break;
        }
        
    }

    public override void Update()
    {
        Reposition() ;
    }
    public void Reposition()
    {
        // Follows the entry's anchor every frame. A missing anchor keeps the last position, and a
        // missing entry hides the hint.
        if (m_MissionShortCutItem != null)
        {
            if (m_MissionShortCutItem.m_Pos == null)
            {
                return;
            }
            rootTransform.position = m_MissionShortCutItem.m_Pos.position;
        }
        else
        {
            rootObj.SetActive(false);
        }
    }
    
    
    public void Show()
    {
        // All four conditions must hold. Otherwise the hint keeps its current active state rather
        // than being hidden.
        if (m_MissionShortCut.IsVisible(m_MissionShortCutItem) &&  m_MissionShortCutItem != null && m_MissionShortCutItem.HLMissionId  != -1
            && m_MissionShortCutItem.IsHL())
        {
            Reposition();
            rootObj.SetActive(true);
        }
    }
    public void Hide()
    {
        rootObj.SetActive(false);
    }
}
