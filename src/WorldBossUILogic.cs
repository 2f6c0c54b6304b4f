/*
 * Drives a tabbed window of seven pages, each a panel component paired with a tab button in a
 * right-side grid. Awake finds the panels, tabs and backgrounds under the root transform, wires
 * the clicks, and passes the tab objects to FunctionOpen. It then opens the tab id cached in
 * UIManager, or the World tab if none is cached. Every switch, whether from a tab click or a
 * SwitchWorldBossDialog event carrying an id, goes through InitPanel. InitPanel resets all tabs
 * and panels, shows the chosen one with its background, and caches its id so the next open returns
 * to it. The Person tab's red point follows WorldBossData and refreshes on UpdateWorldBossTab,
 * with handlers registered in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

// 世界BOSS模块
// 主界面
class WorldBossUILogic : ComponentBase
{
    /// <summary>
    /// These ids are what UIManager caches and what SwitchWorldBossDialog carries. World starts at
    /// 1, so a cached value of 0 or less means no tab was saved.
    /// </summary>
    public enum WorldBossTabType
    {
        World = 1,
        Home,
        Person,
        MoXiangYa,
        BingShan,
        PiaoMiao,
        Notice,
    }

    //page ui logic component 
    private WorldBossPanelUILogic WorldBossPanel;
    private HomeBossPanelUILogic HomePanel;
    private PersonBossPanelUILogic PersonPanel;
    private MoXiangYaPanelUILogic MoXiangYaPanel;
    private BingShanMoYuPanelUILogic BingShanPanel;
    private PiaoMiaoShengDianPanelUILogic PiaoMiaoPanel;
    private NoticeUILogic NoticePanel;
    /// <summary>
    /// Every page except Notice shows this background; Notice shows m_NoticeBg instead, and
    /// SetAllPaneActiveFalse hides both.
    /// </summary>
    private GameObject m_CommonBg;
    private GameObject m_NoticeBg;

    //tab 
    private Transform WorldBossTab;
    private Transform HomeTab;
    private Transform PersonTab;
    private Transform MoXiangYaTab;
    private Transform BingShanTab;
    private Transform PiaoMiaoTab;
    private Transform NoticeTab;

    //red point
    private GameObject PersonRedPoint;

    //tab list
    private UIGrid RightList;

    //====================================ComponentBase 虚方法====================================
    public override void Awake()
    {
        // This is the id last cached by InitPanel or SwitchTab; a value of 0 or less makes Awake
        // open the World tab.
        int nTabId = UIManager.GetCacheUIInfo();

        InitAttribute();
        InitButton();
        InitFunction();
        // The tab grid is laid out again after InitFunction has handed the tab objects to
        // FunctionOpen.
        RightList.Reposition();
        // OnEnable is called by hand, so the red point is set and both event handlers are
        // registered before the first page opens. Dispose calls OnDisable to undo this.
        OnEnable();
        // A positive id outside the enum hits the default branch in SwitchTab and opens no page.
        if (nTabId > 0)
            SwitchTab(nTabId);
        else
            InitPanel(WorldBossTab.gameObject);
    }
    public override void Dispose()
    {
        OnDisable();
        WorldBossPanel = null;
        HomePanel = null;
        PersonPanel = null;
        MoXiangYaPanel = null;
        BingShanPanel = null;
        PiaoMiaoPanel = null;
        NoticePanel = null;
        m_CommonBg = null;
        m_NoticeBg = null;

        WorldBossTab = null;
        HomeTab = null;
        PersonTab = null;
        MoXiangYaTab = null;
        BingShanTab = null;
        PiaoMiaoTab = null;
        NoticeTab = null;

        PersonRedPoint = null;
        RightList = null;
    }

    //====================================private====================================
    //init 
    private void InitAttribute()
    {
        //page ui logic 
        WorldBossPanel = CheckAndAddComp<WorldBossPanelUILogic>(rootTransform.Find("MainPanel/WorldBossPanel").gameObject);
        HomePanel = CheckAndAddComp<HomeBossPanelUILogic>(rootTransform.Find("MainPanel/HomePanel").gameObject);
        PersonPanel = CheckAndAddComp<PersonBossPanelUILogic>(rootTransform.Find("MainPanel/PersonPanel").gameObject);
        MoXiangYaPanel = CheckAndAddComp<MoXiangYaPanelUILogic>(rootTransform.Find("MainPanel/MoXiangYaPanel").gameObject);
        BingShanPanel = CheckAndAddComp<BingShanMoYuPanelUILogic>(rootTransform.Find("MainPanel/BingShanPanel").gameObject);
        PiaoMiaoPanel = CheckAndAddComp<PiaoMiaoShengDianPanelUILogic>(rootTransform.Find("MainPanel/PiaoMiaoPanel").gameObject);
        NoticePanel = CheckAndAddComp<NoticeUILogic>(rootTransform.Find("MainPanel/NoticePanel").gameObject);
        RightList = rootTransform.Find("Panel/Scroll View/RightTabBtns").GetComponent<UIGrid>();
        m_CommonBg = rootTransform.Find("Scale/Bg").gameObject;
        m_NoticeBg = rootTransform.Find("Scale/Bg (1)").gameObject;

        //tab 
        WorldBossTab = rootTransform.Find("Panel/Scroll View/RightTabBtns/WorldTabBtn");
        HomeTab = rootTransform.Find("Panel/Scroll View/RightTabBtns/HomeTabBtn");
        PersonTab = rootTransform.Find("Panel/Scroll View/RightTabBtns/PersonTabBtn");
        MoXiangYaTab = rootTransform.Find("Panel/Scroll View/RightTabBtns/MoXiangYaTabBtn");
        BingShanTab = rootTransform.Find("Panel/Scroll View/RightTabBtns/BingShanTabBtn");
        PiaoMiaoTab = rootTransform.Find("Panel/Scroll View/RightTabBtns/PiaoBiaoTabBtn");
        NoticeTab = rootTransform.Find("Panel/Scroll View/RightTabBtns/NoticeTabBtn");

        //red point
        PersonRedPoint = rootTransform.Find("Panel/Scroll View/RightTabBtns/PersonTabBtn/RedPoint").gameObject;
        // Drops any handlers already on the close button, so after InitButton its click list holds
        // OnCloseUIBtnClick.
        rootTransform.Find("Scale/CloseButton").GetComponent<UIButton>().onClick.Clear();
    }
    private void InitButton()
    {
        // Each tab listens on its InactiveBtn child, which SetTabActive hides while the tab is
        // selected, so the current tab offers nothing to click.
        UIEventListener.Get(WorldBossTab.Find("InactiveBtn").gameObject).onClick = OnTabBtnClick;
        UIEventListener.Get(HomeTab.Find("InactiveBtn").gameObject).onClick = OnTabBtnClick;
        UIEventListener.Get(PersonTab.Find("InactiveBtn").gameObject).onClick = OnTabBtnClick;
        UIEventListener.Get(MoXiangYaTab.Find("InactiveBtn").gameObject).onClick = OnTabBtnClick;
        UIEventListener.Get(BingShanTab.Find("InactiveBtn").gameObject).onClick = OnTabBtnClick;
        UIEventListener.Get(PiaoMiaoTab.Find("InactiveBtn").gameObject).onClick = OnTabBtnClick;
        UIEventListener.Get(NoticeTab.Find("InactiveBtn").gameObject).onClick = OnTabBtnClick;
        EventDelegate.Add(rootTransform.Find("Scale/CloseButton").GetComponent<UIButton>().onClick, OnCloseUIBtnClick);
    }
    private void InitFunction()
    {
        // FunctionOpen gets a new list of the seven tab objects, replacing any earlier list, and
        // is then asked to check them; what happens to each object is decided inside FunctionOpen.
        FunctionOpen functionOpen = CheckAndAddComp<FunctionOpen>(rootObj);
        functionOpen.m_HideObjList = new List<GameObject>();
        functionOpen.m_HideObjList.Add(WorldBossTab.gameObject);
        functionOpen.m_HideObjList.Add(HomeTab.gameObject);
        functionOpen.m_HideObjList.Add(PersonTab.gameObject);
        functionOpen.m_HideObjList.Add(MoXiangYaTab.gameObject);
        functionOpen.m_HideObjList.Add(BingShanTab.gameObject);
        functionOpen.m_HideObjList.Add(PiaoMiaoTab.gameObject);
        functionOpen.m_HideObjList.Add(NoticeTab.gameObject);
        functionOpen.CheckFunctionOpen();
    }

    //event registration 
    private void OnEnable()
    {
        // The red point is set once here so it is correct before any UpdateWorldBossTab event
        // arrives.
        UpdateRedPoint();
        CEventManager.Instance.RegisterEvent<int>(EEventType.SwitchWorldBossDialog, SwitchTab);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateWorldBossTab, UpdateRedPoint);
    }
    private void OnDisable()
    {
        // These calls pass the same delegates that OnEnable registered, so both handlers are
        // removed.
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.SwitchWorldBossDialog, SwitchTab);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateWorldBossTab, UpdateRedPoint);
    }

    //tab button
    public void OnTabBtnClick(GameObject go)
    {
        // The click comes from the InactiveBtn child; its parent is the tab transform that
        // InitPanel compares against the tab fields.
        go = go.transform.parent.gameObject;

        InitPanel(go);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }
    /// <summary>
    /// If go is not one of the seven tabs, every panel and background stays hidden after the reset,
    /// though SetTabActive still flips go's children.
    /// </summary>
    private void InitPanel(GameObject go)
    {
        // Everything is reset before the chosen tab is set up, so only one panel and one
        // background end up visible.
        SetAllTabActiveFalse();
        SetAllPaneActiveFalse();

        SetTabActive(go.transform, true);

        if (go.transform == WorldBossTab)
        {
            // Caching the id makes the next Awake reopen this tab.
            UIManager.AddCacheUIInfo((int)WorldBossTabType.World);
            WorldBossPanel.rootObj.SetActive(true);
            WorldBossPanel.OnEnable();
            m_CommonBg.SetActive(true);
        }
        else if (go.transform == HomeTab)
        {
            UIManager.AddCacheUIInfo((int)WorldBossTabType.Home);
            m_CommonBg.SetActive(true);
            HomePanel.rootObj.SetActive(true);
            HomePanel.OnEnable();
        }
        else if (go.transform == PersonTab)
        {
            UIManager.AddCacheUIInfo((int)WorldBossTabType.Person);
            m_CommonBg.SetActive(true);
            PersonPanel.rootObj.SetActive(true);
            PersonPanel.OnEnable();
        }
        else if (go.transform == MoXiangYaTab)
        {
            UIManager.AddCacheUIInfo((int)WorldBossTabType.MoXiangYa);
            m_CommonBg.SetActive(true);
            MoXiangYaPanel.rootObj.SetActive(true);
            MoXiangYaPanel.OnEnable();
        }
        else if (go.transform == BingShanTab)
        {
            UIManager.AddCacheUIInfo((int)WorldBossTabType.BingShan);
            m_CommonBg.SetActive(true);
            BingShanPanel.rootObj.SetActive(true);
            BingShanPanel.OnEnable();
        }
        else if (go.transform == PiaoMiaoTab)
        {
            UIManager.AddCacheUIInfo((int)WorldBossTabType.PiaoMiao);
            m_CommonBg.SetActive(true);
            PiaoMiaoPanel.rootObj.SetActive(true);
            PiaoMiaoPanel.OnEnable();
        }
        else if (go.transform == NoticeTab)
        {
            UIManager.AddCacheUIInfo((int)WorldBossTabType.Notice);
            // Notice is the one page that shows m_NoticeBg instead of m_CommonBg.
            m_NoticeBg.SetActive(true);
            NoticePanel.rootObj.SetActive(true);
            NoticePanel.OnEnable();
        }
    }

    //close button 
    public void OnCloseUIBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        UIManager.CloseUI(231);
    }

    //tab 设置
    private void SetAllTabActiveFalse()
    {
        SetTabActive(WorldBossTab, false);
        SetTabActive(HomeTab, false);
        SetTabActive(PersonTab, false);
        SetTabActive(MoXiangYaTab, false);
        SetTabActive(BingShanTab, false);
        SetTabActive(PiaoMiaoTab, false);
        SetTabActive(NoticeTab, false);
    }
    private void SetAllPaneActiveFalse()
    {
        // Each panel is deactivated and then given OnDisable, the reverse of InitPanel's
        // SetActive(true) followed by OnEnable.
        WorldBossPanel.rootObj.SetActive(false);
        WorldBossPanel.OnDisable();
        HomePanel.rootObj.SetActive(false);
        HomePanel.OnDisable();
        PersonPanel.rootObj.SetActive(false);
        PersonPanel.OnDisable();
        MoXiangYaPanel.rootObj.SetActive(false);
        MoXiangYaPanel.OnDisable();
        BingShanPanel.rootObj.SetActive(false);
        BingShanPanel.OnDisable();
        PiaoMiaoPanel.rootObj.SetActive(false);
        PiaoMiaoPanel.OnDisable();
        NoticePanel.rootObj.SetActive(false);

        m_CommonBg.SetActive(false);
        m_NoticeBg.SetActive(false);
    }
    /// <summary>
    /// A tab's look is two children switched in opposite ways. A child that is missing is skipped,
    /// so no null access occurs.
    /// </summary>
    private void SetTabActive(Transform t, bool bActive)
    {
        Transform subT = t.Find("InactiveBtn");
        if (subT != null)
            subT.gameObject.SetActive(!bActive);
        subT = t.Find("ActivityBtn");
        if (subT != null)
            subT.gameObject.SetActive(bActive);
    }
    private void SwitchTab(int nTableId)
    {
        // The id is cached first. For the seven known ids InitPanel caches the same value again;
        // any other id reaches default and changes nothing on screen.
        UIManager.AddCacheUIInfo(nTableId);

        // Example: an event carrying 6 casts to PiaoMiao, so InitPanel(PiaoMiaoTab.gameObject)
        // runs and caches 6.
        switch ((WorldBossTabType)nTableId)
        {
            case WorldBossTabType.World:
                {
                    InitPanel(WorldBossTab.gameObject);
                    break;
                }
            case WorldBossTabType.Home:
                {
                    InitPanel(HomeTab.gameObject);
                    break;
                }
            case WorldBossTabType.Person:
                {
                    InitPanel(PersonTab.gameObject);
                    break;
                }
            case WorldBossTabType.MoXiangYa:
                {
                    InitPanel(MoXiangYaTab.gameObject);
                    break;
                }
            case WorldBossTabType.BingShan:
                {
                    InitPanel(BingShanTab.gameObject);
                    break;
                }
            case WorldBossTabType.PiaoMiao:
                {
                    InitPanel(PiaoMiaoTab.gameObject);
                    break;
                }
            case WorldBossTabType.Notice:
                {
                    InitPanel(NoticeTab.gameObject);
                    break;
                }
            default:
                break;
        }
    }
    private void UpdateRedPoint()
    {
        // The Person tab's red point is visible exactly when CanShowRedPoint returns true.
        PersonRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.WorldBossData.CanShowRedPoint());
    }

    //点击动态进入页面
    public static void OnItemBtnClick(bool bSucc, object[] param)
    {
        // This reaches an open window only through the SwitchWorldBossDialog event it registered
        // in OnEnable. param[0] must hold a boxed int, or the unboxing cast throws, and bSucc is
        // not read.
        CEventManager.Instance.FireEvent<int>(EEventType.SwitchWorldBossDialog, (int)param[0]);
    }
}
