/*
 * Runs the mission window, which has main, branch, daily and guild tabs. Awake reads nine objects:
 * four tab pages, four left panels and a close button. It adds the matching mission logic to each
 * panel and wires the tabs' inactive buttons to tab switches. Switching plays a sound, marks the
 * tab, shows only its panel and asks that panel's logic to refresh. An event can select a tab with
 * a mission id and accept flag, which the next refresh uses once and then clears.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;

using UnityEngine;


public class MissionLogic : ComponentBase
{
    /// <summary>
    /// Indexed by casting EMissionTabState values, so the four tab pages and the four left panels
    /// must use the enum's order.
    /// </summary>
    public List<UIAttributePage> m_Tabs;
    public List<GameObject> m_Lefts;
    private EMissionTabState m_TabState;
    public GameObject m_CloseBtn;
    private bool m_bAccept = true;
    /// <summary>
    /// A value of -1 means no specific mission is preselected. UpdateMissionLeft passes it on and
    /// then resets it.
    /// </summary>
    private int m_nMissionId = -1;

    public override void Awake()
    {
        List<GameObject> lst = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_Tabs = new List<UIAttributePage>();
        m_Tabs.Add(lst[0].GetComponent<UIAttributePage>());
        m_Tabs.Add(lst[1].GetComponent<UIAttributePage>());
        m_Tabs.Add(lst[2].GetComponent<UIAttributePage>());
        m_Tabs.Add(lst[3].GetComponent<UIAttributePage>());

        m_Lefts = new List<GameObject>();
        m_Lefts.Add(lst[4]);
        m_Lefts.Add(lst[5]);
        m_Lefts.Add(lst[6]);
        m_Lefts.Add(lst[7]);
        m_CloseBtn = lst[8];

        CheckAndAddComp<MissionLogic_Main>(m_Lefts[(int)EMissionTabState.Table_Main], true);
        CheckAndAddComp<MissionLogic_Branch>(m_Lefts[(int)EMissionTabState.Table_Branch], true);
        CheckAndAddComp<MissionLogic_Daily>(m_Lefts[(int)EMissionTabState.Table_Daily], true);
        CheckAndAddComp<MissionLogic_Guild>(m_Lefts[(int)EMissionTabState.Table_Guild], true);

        UIEventListener.Get(m_Tabs[0].transform.Find("InactiveBtn").gameObject).onClick = SwitchMainTab;
        UIEventListener.Get(m_Tabs[1].transform.Find("InactiveBtn").gameObject).onClick = SwitchBranchTab;
        UIEventListener.Get(m_Tabs[2].transform.Find("InactiveBtn").gameObject).onClick = SwitchDailyTab;
        UIEventListener.Get(m_Tabs[3].transform.Find("InactiveBtn").gameObject).onClick = SwitchGuildTab;
        UIEventListener.Get(m_CloseBtn).onClick = OnCloseClick;

        
        this.HandleOnEnable(rootObj.name);
        // Start is called directly, which opens whichever tab m_TabState holds. On first open that
        // is the enum's default value.
        Start();

        CEventManager.Instance.RegisterEvent<System.String>(EEventType.Event_ClickButtonDown, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<System.String>(EEventType.Event_ClickButtonUp, HandleOnDisable);
    }

    void HandleOnEnable(System.String str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<EMissionTabState, int, bool>(EEventType.Event_SetMissionSelect, SetMissionSelect);
    }

    void HandleOnDisable(System.String str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<EMissionTabState, int, bool>(EEventType.Event_SetMissionSelect, SetMissionSelect);
    }

    void Start()
    {
        SwitchTab(m_TabState);
    }

    public void SwitchMainTab(GameObject m_Go)
    {
        SwitchTab(EMissionTabState.Table_Main);
    }
    public void SwitchBranchTab(GameObject m_Go)
    {
        SwitchTab(EMissionTabState.Table_Branch);
    }
    public void SwitchDailyTab(GameObject m_Go)
    {
        SwitchTab(EMissionTabState.Table_Daily);
    }
    public void SwitchGuildTab(GameObject m_Go)
    {
        SwitchTab(EMissionTabState.Table_Guild);
    }
    public void OnCloseClick(GameObject m_Go)
    {
        UIManager.CloseUI(82, true);
        // The loop bound comes from m_Tabs but indexes m_Lefts, so both lists must keep the same
        // length, four here.
        for (int i = 0; i < m_Tabs.Count; i++)
        {
            m_Lefts[i].SetActive(false);
        }
    }


    void SwitchTab(EMissionTabState eEMissionTabState)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        m_TabState = eEMissionTabState;
        UpdateTabs();
        UpdateMissionLeft();
    }
    void UpdateMissionLeft()
    {
        for (int i = 0; i < m_Tabs.Count; i++)
        {
            m_Lefts[i].SetActive(false);
        }
        int index = (int)m_TabState;
        // An out-of-range state leaves every panel hidden and refreshes no logic.
        if (index < 0 || index >= m_Tabs.Count)
            return;
        m_Lefts[index].SetActive(true);
        
        MissionLogic_Base tLogic;

        switch(index)
        {
            case (int)EMissionTabState.Table_Main:
                // CheckAndAddComp returns the logic added in Awake, so no duplicate is created.
                // The true flag matches the one used there.
                tLogic = CheckAndAddComp<MissionLogic_Main>(m_Lefts[index],true);
                break;
            case (int)EMissionTabState.Table_Branch:
                tLogic = CheckAndAddComp<MissionLogic_Branch>(m_Lefts[index], true);
                break;
            case (int)EMissionTabState.Table_Daily:
                tLogic = CheckAndAddComp<MissionLogic_Daily>(m_Lefts[index], true);
                break;
            case (int)EMissionTabState.Table_Guild:
                tLogic = CheckAndAddComp<MissionLogic_Guild>(m_Lefts[index], true);
                break;
            default:
                tLogic = CheckAndAddComp<MissionLogic_Base>(m_Lefts[index], true);
                break;
        }

        tLogic.UpdateCurrentMissionLogic(m_TabState,m_nMissionId,m_bAccept);
        // The selection is used once. Later tab clicks refresh with no mission and accept set to
        // true.
        m_nMissionId = -1;
        m_bAccept = true;
    }

    void UpdateTabs()
    {
        int index = (int)m_TabState;
        if (index < 0 || index >= m_Tabs.Count)
            return;
        // Only the chosen tab's SetActivity is called here. This method does nothing to the other
        // tabs.
        m_Tabs[index].SetActivity();
    }


    /// <summary>
    /// Unlike SwitchTab, this path plays no sound. It stores the selection before refreshing so
    /// that UpdateMissionLeft can pass it on.
    /// </summary>
    void SetMissionSelect(EMissionTabState eMissionTabState, int nMissionId,bool bAccept)
	{
        m_TabState = eMissionTabState;
        m_bAccept = bAccept;
        m_nMissionId = nMissionId;
		UpdateTabs() ;
        UpdateMissionLeft();
	}

    public override void Dispose()
    {
        // Removes the select listener first, then the click listeners, mirroring the registration
        // order in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonDown, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonUp, HandleOnDisable);
    }

}
