/*
 * Hosts a tabbed window with three panels: activities, reward finding and the YongHeng panel, with
 * a button and a red dot for each tab where present. Awake attaches the panel logic components,
 * decides whether the YongHeng tab is visible, subscribes the panel events at once, and then opens
 * the tab remembered by UIManager. Every tab click hides all panels and resets all tab buttons
 * before showing its own, and it records the tab id so the window reopens on it. Event handlers
 * are registered while the window is enabled, matched by object name, and removed again on disable
 * and in Dispose.
 */
using Shark;
using alleren;
using UnityEngine;

public class ActivityUIControl : ComponentBase
{
    private GameObject m_ActivityPanel;
    private GameObject m_FindPanel;
    private GameObject m_YongHengPanel;
    private Transform m_ActivityBtn;
    private Transform m_FindBtn;
    private Transform m_YongHengBtn;
    private GameObject m_YongHengRedPoint;
    private GameObject m_FindRedPoint;

    /// <summary>
    /// Objects 0 to 2 are the panels, 3 to 5 the tab buttons and 6 and 7 the red dots. Button 0
    /// closes the window and buttons 1 to 3 select the tabs.
    /// </summary>
    void InitInspector()
    {
        var attrList = rootTransform.GetComponent<AttributeList>();
        var ObjList = attrList.m_lstGameObj;

        m_ActivityPanel = ObjList[0];
        m_FindPanel = ObjList[1];
        m_YongHengPanel = ObjList[2];
        m_ActivityBtn = ObjList[3].transform;
        m_FindBtn = ObjList[4].transform;
        m_YongHengBtn = ObjList[5].transform;
        m_YongHengRedPoint = ObjList[6];
        m_FindRedPoint = ObjList[7];

        var uiButtonList = attrList.m_lstUIButton;
        uiButtonList[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        uiButtonList[1].onClick.Add(new EventDelegate(BtnOnClickActivity));
        uiButtonList[2].onClick.Add(new EventDelegate(BtnOnClickFind));
        uiButtonList[3].onClick.Add(new EventDelegate(BtnOnClickYongHeng));
    }

    public override void Awake()
    {
        InitInspector();

        // The find panel gets its FindRewardPanel component only on its first open, in
        // BtnOnClickFind.
        CheckAndAddComp<ActivityUILogic>(m_ActivityPanel);            //活动
        CheckAndAddComp<EternalTreasureUILogic>(m_YongHengPanel);     //永恒珍藏

        m_YongHengPanel.SetActive(false);

        // The YongHeng tab button appears only when its function bit is set in FunctionOpen.
        bool fuctionOpen = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EShutDownFunc.SDFunc_Eternal_Treasure);
        if (!fuctionOpen)
        {
            m_YongHengBtn.gameObject.SetActive(false);
        }
        else
        {
            m_YongHengBtn.gameObject.SetActive(true);
        }

        CheckYongHengTabAlert();

        // The ET_UI_ENABLE listener is registered only after this line, so the panel events are
        // subscribed directly here for the current open.
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_DISABLE, HandleOnDisable);
    }

    void Start()
    {
        // Only the last digit of the cached value is used as the tab id, so a cached 23 gives tab
        // 3. A value of 0 or less opens the activity tab, and a digit that no SwitchTab case
        // handles leaves every panel as it is.
        int nTabId = UIManager.GetCacheUIInfo() % 10;
        if (nTabId > 0)
        {
            SwitchTab(nTabId);
        }
        else
        {
            BtnOnClickActivity();
        }
        CheckFindRewardRedPoint();
    }

    void HandleOnEnable(string str)
    {
        // Every window fires these events, so only events carrying this root object's name are
        // handled.
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_ActivityToJump, ActivityJump);
        CEventManager.Instance.RegisterEvent(EEventType.ET_GetReward, CheckFindRewardRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ET_YongHengZhenCangUpdate, CheckYongHengTabAlert);
        CEventManager.Instance.RegisterEvent(EEventType.ET_Check_Find_Reward, BtnOnClickFind);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // The unregister calls must match the registrations in HandleOnEnable one for one, or a
        // disabled window would keep receiving events.
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_ActivityToJump, ActivityJump);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_GetReward, CheckFindRewardRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_YongHengZhenCangUpdate, CheckYongHengTabAlert);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_Check_Find_Reward, BtnOnClickFind);
    }

    public override void Dispose()
    {
        // Removes the panel events as well as the enable and disable listeners.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_DISABLE, HandleOnDisable);
    }

    private void SwitchTab(int nTabId)
    {
        switch (nTabId)
        {
            case (int)EActivityUITabName.EActivityTan_Activity:
                BtnOnClickActivity();
                break;
            case (int)EActivityUITabName.EActivityTab_MoBai:
                BtnOnClickFind();
                break;
            case (int)EActivityUITabName.EActivityTan_YongHengZhenChang:
                BtnOnClickYongHeng();
                break;
        }
    }

    public void BtnOnClickYongHeng()
    {
        SetAllPanelFalse();
        CloseAllTag();
        m_YongHengBtn.Find("InactiveBtn").gameObject.SetActive(false);
        m_YongHengBtn.Find("ActivityBtn").gameObject.SetActive(true);
        // Caching the tab id is what lets Start reopen this tab next time.
        UIManager.AddCacheUIInfo((int)EActivityUITabName.EActivityTan_YongHengZhenChang);
        m_YongHengPanel.gameObject.SetActive(true);

        CEventManager.Instance.FireEvent(EEventType.ET_YongHengZhenCangOpen);
    }

    public void BtnOnClickFind()
    {
        SetAllPanelFalse();
        CloseAllTag();
        m_FindBtn.Find("InactiveBtn").gameObject.SetActive(false);
        m_FindBtn.Find("ActivityBtn").gameObject.SetActive(true);
        UIManager.AddCacheUIInfo((int)EActivityUITabName.EActivityTab_MoBai);
        m_FindPanel.SetActive(true);
        CheckAndAddComp<FindRewardPanel>(m_FindPanel);
        // Clearing IsFindReward keeps the find red dot off even in later checks, until something
        // else sets the flag again.
        GameManager.gameManager.PlayerDataPool.IsFindReward = false;
        m_FindRedPoint.SetActive(false);
        CEventManager.Instance.FireEvent(EEventType.ET_RefreshFindRewardPanel);

    }

    public void BtnOnClickActivity()
    {
        SetAllPanelFalse();
        CloseAllTag();
        m_ActivityBtn.Find("InactiveBtn").gameObject.SetActive(false);
        m_ActivityBtn.Find("ActivityBtn").gameObject.SetActive(true);
        UIManager.AddCacheUIInfo((int)EActivityUITabName.EActivityTan_Activity);
        m_ActivityPanel.SetActive(true);
    }

    private void SetAllPanelFalse()
    {
        m_ActivityPanel.SetActive(false);
        m_FindPanel.SetActive(false);
        m_YongHengPanel.gameObject.SetActive(false);
    }

    private void CheckYongHengTabAlert()
    {

        m_YongHengRedPoint.SetActive(false);

        bool isShowYongHengRedPoint = EternalTreasureUILogic.IsCanReward();
        if (isShowYongHengRedPoint)
        {
            m_YongHengRedPoint.SetActive(true);
        }
    }

    private void CheckFindRewardRedPoint()
    {
        m_FindRedPoint.SetActive(false);
        // Scans counters 751 up to 779. When any of them has a positive remainder mod 100, the dot
        // follows IsFindReward; when none does, it stays off.
        for (int i = 751; i < 780; i++)
        {
            var findRewardCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)i);
            if (findRewardCount % 100 > 0)
            {
                m_FindRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.IsFindReward);
            }
        }
    }

    public void ActivityJump(int ActivityId)
    {
        // The activity tab is shown first, then the inactive button's click handler is run, and
        // only then is the id fired, so the activity list is active when ET_TaskToActivityList
        // arrives.
        SwitchTab((int)EActivityUITabName.EActivityTan_Activity);
        var obj = m_ActivityBtn.gameObject;
        if (obj != null)
        {
            var urButton = obj.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (urButton != null)
            {
                if (urButton.onClickObj != null)
                    urButton.onClickObj(urButton);
            }
        }

        CEventManager.Instance.FireEvent<int>(EEventType.ET_TaskToActivityList, ActivityId);
    }
    public void CloseAllTag() 
    {
        m_ActivityBtn.Find("InactiveBtn").gameObject.SetActive(true);
        m_ActivityBtn.Find("ActivityBtn").gameObject.SetActive(false);
        m_FindBtn.Find("InactiveBtn").gameObject.SetActive(true);
        m_FindBtn.Find("ActivityBtn").gameObject.SetActive(false);
        m_YongHengBtn.Find("InactiveBtn").gameObject.SetActive(true);
        m_YongHengBtn.Find("ActivityBtn").gameObject.SetActive(false);
    }
    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(142);
    }
}
