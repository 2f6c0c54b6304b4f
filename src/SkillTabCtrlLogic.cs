/*
 * Drives tab switching inside the skill window. Awake pulls panel references from the root's
 * AttributeList by fixed index and sets up function-open hiding of tabs. It then binds the tab
 * buttons, attaches panel components, and calls OnEnable and Start itself. Each switch hides every
 * panel, resets all tab buttons to inactive, shows the chosen panel and button, and writes the tab
 * into the UIManager cache as tab*1000 plus the cache's lower three digits. Start reads that cache
 * back to reopen the last tab. Events let other code switch tabs or refresh the ShenTong, StarSky
 * and TianFu red points.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

/// <summary>
/// 技能界面的子界面切换逻辑
/// </summary>
public class SkillTabCtrlLogic : ComponentBase
{
    #region 子界面类型

    /// <summary>
    /// The integer values form the thousands part of the cached UI info, and the names double as
    /// child object names under RightTabBtns.
    /// </summary>
    public enum TabType
    {
        InvalidTab = -1, //无效界面
        SkillTab,
        ShenTongTab,
        PassiveSkillTab,
        StarSkyTab,
        ChangeShenTongTab,
        TianFuTab,
    }

    #endregion

    #region 面板控件

    public UIAttributePage RightTabAttributePage;

    //面板
    public GameObject m_SkillPanel;
    public GameObject m_ShenTongPanel;
    public GameObject m_PassiveSkillPanel;
    public GameObject m_StarSkySkillPanel;
    public GameObject m_ChangeShenTongPanel;
    public GameObject m_TianFuPanel;

    //Tab按钮
    public GameObject RightTabBtns;

    public GameObject ShenTongRed;
    public GameObject StarSkyRedPoint;
    public GameObject TianFuRedPoint;

    //货币
    public GameObject m_ParentForGoldItem;
    public GameObject m_GoldItem;

    //界面标签
    public GameObject m_ShenTongTag;
    public GameObject m_ChangeShenTongTag;

    #endregion

    /// <summary>
    /// This is only a starting value; Start always switches to a tab, which overwrites it.
    /// </summary>
    private TabType m_currentTabIndex = TabType.TianFuTab;//天赋Tab
    /// <summary>
    /// Set in InitPanel and used by ShowResetTianFuPanel to open the reset panel.
    /// </summary>
    private TianFuUILogic m_TianFuUILogic;

    #region 初始化UI

    private void InitInspector()
    {
        // The indexes must match the order of m_lstGameObj on the prefab; reordering either side
        // shifts every reference.
        var atrList = rootObj.GetComponent<AttributeList>().m_lstGameObj;

        RightTabAttributePage = atrList[0].GetComponent<UIAttributePage>();
        m_SkillPanel = atrList[1];
        m_ShenTongPanel = atrList[2];
        m_PassiveSkillPanel = atrList[3];
        m_StarSkySkillPanel = atrList[4];
        m_ChangeShenTongPanel = atrList[5];
        m_TianFuPanel = atrList[6];
        RightTabBtns = atrList[7];
        ShenTongRed = atrList[8];
        StarSkyRedPoint = atrList[9];
        TianFuRedPoint = atrList[10];
        m_ParentForGoldItem = atrList[11];
        m_GoldItem = atrList[12];
        m_ShenTongTag = atrList[13];
        m_ChangeShenTongTag = atrList[14];
    }

    private void InitPanel()
    {
        CheckAndAddComp<AutoSkillPanel>(m_SkillPanel);
        CheckAndAddComp<ChangeShenTong>(m_ChangeShenTongPanel);
        CheckAndAddComp<StarSkyMainUI>(m_StarSkySkillPanel);
        CheckAndAddComp<PassiveSkillUILogic>(m_PassiveSkillPanel);
        m_TianFuUILogic = CheckAndAddComp<TianFuUILogic>(m_TianFuPanel);//预加载天赋界面,把引用缓存起来，方便红点消息调用
    }

    private void InitOnClick()
    {
        UIEventListener.Get(RightTabBtns.transform.Find("SkillTab/InactiveBtn").gameObject).onClick = SwitchSkillTab;

        UIEventListener.Get(RightTabBtns.transform.Find("ShenTongTab/InactiveBtn").gameObject).onClick
            = SwitchShenTongTab;

        UIEventListener.Get(RightTabBtns.transform.Find("ChangeShenTongTab/InactiveBtn").gameObject).onClick =
            SwitchChangeShenTongTab;

        UIEventListener.Get(RightTabBtns.transform.Find("PassiveSkillTab/InactiveBtn").gameObject).onClick =
            SwitchPassiveTab;
        UIEventListener.Get(RightTabBtns.transform.Find("TianFuTab/InactiveBtn").gameObject).onClick =
            SwitchTianFuTab;
        UIEventListener.Get(RightTabBtns.transform.parent.Find("Scale/CloseButton").gameObject).onClick =
            CloseBtnOnClick;
        UIEventListener.Get(RightTabBtns.transform.Find("StarSkyTab/InactiveBtn").gameObject).onClick = SwitchStarSkyTab;
    }

    private void InitFunctionOpen()
    {
        // The listed tab objects are handed to FunctionOpen, and CheckFunctionOpen applies it at
        // once.
        var funtionOpen = CheckAndAddComp<FunctionOpen>(RightTabBtns); //初始化页签开放

        funtionOpen.m_HideObjList = new List<GameObject>();
        funtionOpen.m_HideObjList.Add(RightTabBtns.transform.Find("ShenTongTab").gameObject);
        funtionOpen.m_HideObjList.Add(RightTabBtns.transform.Find("StarSkyTab").gameObject);
        funtionOpen.m_HideObjList.Add(RightTabBtns.transform.Find("ChangeShenTongTab").gameObject);
        funtionOpen.m_HideObjList.Add(RightTabBtns.transform.Find("TianFuTab").gameObject);
        funtionOpen.m_HideObjList.Add(RightTabBtns.transform.Find("StarSkyTab").gameObject);
        funtionOpen.CheckFunctionOpen();
    }

    #endregion

    #region 公共方法

    public override void Awake()
    {
        InitInspector();
        InitFunctionOpen();
        InitOnClick();
        InitPanel();

        // Called explicitly so the event registrations and the first red-point refresh happen
        // during Awake; Dispose undoes them through OnDisable.
        OnEnable();

        // Runs after InitPanel so m_TianFuUILogic is already set when a tab is chosen.
        Start();
    }

    public override void Dispose()
    {
        // Unregistering first keeps events from reaching handlers whose references are about to be
        // nulled.
        OnDisable();

        RightTabAttributePage = null;
        m_SkillPanel = null;
        m_ShenTongPanel = null;
        m_PassiveSkillPanel = null;
        m_StarSkySkillPanel = null;
        m_ChangeShenTongPanel = null;
        m_TianFuPanel = null;
        RightTabBtns = null;
        ShenTongRed = null;
        StarSkyRedPoint = null;
        TianFuRedPoint = null;
        m_ParentForGoldItem = null;
        m_GoldItem = null;
        m_ShenTongTag = null;
        m_ChangeShenTongTag = null;

    }

    #endregion

    #region 消息注册

    void Start()
    {
        var cacheUIInfp = UIManager.GetCacheUIInfo();
        if (cacheUIInfp >= 0)
        {
            // The tab comes from the thousands part. For example, cache 2005 gives 2, which is
            // PassiveSkillTab.
            SwitchTab((TabType) (cacheUIInfp/1000));
        }
        else
        {
            // With no cached tab, TianFu opens if its function flag is set, otherwise the plain
            // skill tab.
            if (
                GameManager.gameManager.PlayerDataPool.FunctionOpen.GetBitFlag(
                    (int) FunctionOpenType.TianFu))
            {
                SwitchTab(TabType.TianFuTab);
            }
            else
            {
                SwitchTab(TabType.SkillTab);
            }
        }
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    public void CloseBtnOnClick(GameObject vObj)
    {
        UIManager.CloseUI(eUIID.PlayerMainPanel, true);
    }

    /// <summary>
    /// 切换子界面 
    /// </summary>
    void SwitchTab(TabType type)
    {
        // After showing the panel, the tab button's onClickObj is invoked so whatever it triggers
        // runs as if clicked. The button is found by the enum name.
        SetActiveContentTab(type);
        var btn = RightTabBtns.transform.Find(type.ToString()).gameObject;
        if (btn != null)
        {
            var proUIButton = btn.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (proUIButton != null)
            {
                if (proUIButton.onClickObj != null)
                    proUIButton.onClickObj(proUIButton);
            }
        }
    }

    ///<summary>
	///天赋技能界面上，点击天赋红点跳转到天赋技能界面，并打开天赋升级面板
	///</summary>
	void ShowResetTianFuPanel() {
		// Switching first makes the TianFu panel active before its reset panel is opened.
		SwitchTab(TabType.TianFuTab);
		if (m_TianFuUILogic!=null) {
			m_TianFuUILogic.OnOpenResetPanelBtnClick(rootObj);
		}
	}

    //神通技能红点
    public void UpdateShenTongRed()
    {
        // The dot is hidden first and shown if any slot qualifies. It uses the same slot range as
        // GetShenTongItemListRedPoint, skipping the first and last slots, but reads MenPai from
        // ObjManager's MainPlayer.
        ShenTongRed.SetActive(false);
        if (DataInstance<Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.MenPai) !=
            null)
        {
            for (var i = 1; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count - 1; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
                {
                    if (
                        GameManager.gameManager.PlayerDataPool.SkillRedPointManager.ShenTongPanelHaveRedPoint(
                            GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]))
                    {
                        ShenTongRed.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 更新星魂红点
    /// </summary>
    public void UpdateStarSkyRedPoint()
    {
        // Visibility simply mirrors the StarSoulData check, so it is correct each time this runs.
        StarSkyRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.StarSoulData.CanShowStarSkyRedPoint());
    }

    /// <summary>
    /// 更新天赋红点
    /// </summary>
    public void UpdateTianFuRedPoint()
    {
        TianFuRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.TianFuData.CanAnyLevelUp());
    }

    #endregion

    #region 切换Tab

    /// <summary>
    /// 切换子界面
    /// </summary>
    void SetActiveContentTab(TabType tabIndex)
    {
        // CloseAllPanel also highlights the target tab's button, so panels and buttons change
        // together.
        CloseAllPanel(tabIndex);
        m_currentTabIndex = tabIndex;
        switch (tabIndex)
        {
            case TabType.SkillTab:
                m_SkillPanel.SetActive(true);
                break;
            case TabType.ShenTongTab:
                m_ShenTongPanel.SetActive(true);
                // ShenTongLevelUpLogic is attached here, when this tab is shown, rather than in
                // InitPanel.
                CheckAndAddComp<ShenTongLevelUpLogic>(m_ShenTongPanel);
                break;
            case TabType.PassiveSkillTab:
                m_PassiveSkillPanel.SetActive(true);
                break;
            case TabType.StarSkyTab:
                m_StarSkySkillPanel.SetActive(true);
                break;
            case TabType.ChangeShenTongTab:
                m_ChangeShenTongPanel.SetActive(true);
                break;
            case TabType.TianFuTab:
                m_TianFuPanel.SetActive(true);
                break;
        }

        // A non-negative cache keeps its lower three digits and only the thousands part changes.
        // For example, cache 3012 switched to SkillTab (0) becomes 12. A negative cache becomes
        // tab*1000.
        var cacheUIInfp = UIManager.GetCacheUIInfo();
        if (cacheUIInfp >= 0)
        {
            //修改当前页签缓存
            UIManager.AddCacheUIInfo((int) m_currentTabIndex*1000 + cacheUIInfp%1000);
        }
        else
        {
            UIManager.AddCacheUIInfo((int) m_currentTabIndex*1000);
        }
    }

    /// <summary>
    /// 关闭所有子界面
    /// </summary>
    /// <param name="TabType"></param>
    void CloseAllPanel(TabType TabType)
    {
        m_SkillPanel.SetActive(false);
        m_ShenTongPanel.SetActive(false);
        m_PassiveSkillPanel.SetActive(false);
        m_StarSkySkillPanel.SetActive(false);
        m_ChangeShenTongPanel.SetActive(false);
        m_TianFuPanel.SetActive(false);
        // Every child of RightTabBtns must have both InactiveBtn and ActivityBtn children, or Find
        // returns null here.
        for (var i = 0; i < RightTabBtns.transform.childCount; ++i)
        {
            RightTabBtns.transform.GetChild(i).transform.Find("InactiveBtn").gameObject.SetActive(true);
            RightTabBtns.transform.GetChild(i).transform.Find("ActivityBtn").gameObject.SetActive(false);
        }

        // The path is built from the enum name, for example "TianFuTab/ActivityBtn".
        RightTabBtns.transform.Find(TabType + "/ActivityBtn").gameObject.SetActive(true);
        RightTabBtns.transform.Find(TabType + "/InactiveBtn").gameObject.SetActive(false);
    }

    #endregion

    #region 切换页签按钮

    //被动技能
    public void SwitchPassiveTab(GameObject vObj)
    {
        // The click is ignored unless the page's active page name maps to a known tab. This
        // handler returns silently, while the others log an error.
        var activePageName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(activePageName) == TabType.InvalidTab)
        {
            return;
        }
        // The sound plays before the switch in every tab handler.
        GameManager.gameManager.SoundManager.PlaySoundEffect(eSoundName.s_Sound_item_decompound, 1f);
        SetActiveContentTab(TabType.PassiveSkillTab);
    }

    //技能，与-->角色技能
    public void SwitchSkillTab(GameObject vObj)
    {
        var activePageName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(activePageName) == TabType.InvalidTab)
        {
            Debug.LogError("WingPanel : SwitchSkillTab () is error TabType .");
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(eSoundName.s_Sound_item_decompound, 1f);
        SetActiveContentTab(TabType.SkillTab);
    }

    //神通
    public void SwitchShenTongTab(GameObject vObj)
    {
        var activePageName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(activePageName) == TabType.InvalidTab)
        {
            Debug.LogError("WingPanel : SwitchSkillTab () is error TabType .");
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(eSoundName.s_Sound_item_decompound, 1f);
        SetActiveContentTab(TabType.ShenTongTab);
    }

    public void SwitchStarSkyTab(GameObject go)
    {
        var activePageName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(activePageName) == TabType.InvalidTab)
        {
            Debug.LogError("WingPanel : SwitchSkillTab () is error TabType .");
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(eSoundName.s_Sound_item_decompound, 1f);
        SetActiveContentTab(TabType.StarSkyTab);
    }
    //化身
    public void SwitchChangeShenTongTab(GameObject vObj)
    {
        var activePageName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(activePageName) == TabType.InvalidTab)
        {
            Debug.LogError("WingPanel : SwitchSkillTab () is error TabType .");
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(eSoundName.s_Sound_item_decompound, 1f);
        SetActiveContentTab(TabType.ChangeShenTongTab);
    }
    //天赋
    public void SwitchTianFuTab(GameObject vObj)
    {
        var activePageName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(activePageName) == TabType.InvalidTab)
        {
            Debug.LogError("WingPanel : SwitchSkillTab () is error TabType .");
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(eSoundName.s_Sound_item_decompound, 1f);
        SetActiveContentTab(TabType.TianFuTab);
    }

    /// <summary>
    /// 转换当前界面类型
    /// </summary>
    TabType GetTabType(string tab_Name)
    {
        // These strings mirror the enum names, which are also used as object paths in SwitchTab
        // and CloseAllPanel.
        switch (tab_Name)
        {
            case "SkillTab":
                return TabType.SkillTab;
            case "ShenTongTab":
                return TabType.ShenTongTab;
            case "PassiveSkillTab":
                return TabType.PassiveSkillTab;
            case "StarSkyTab":
                return TabType.StarSkyTab;
            case "ChangeShenTongTab":
                return TabType.ChangeShenTongTab;
            case "TianFuTab":
                return TabType.TianFuTab;
        }
        return TabType.InvalidTab;
    }

    #endregion

    #region 消息管理

    void OnEnable()
    {
        // SkillTabSwitch lets other UI choose a tab by sending a TabType. Each handler registered
        // here is unregistered in OnDisable with the same delegate.
        CEventManager.Instance.RegisterEvent<TabType>(EEventType.SkillTabSwitch, SwitchTab);
        CEventManager.Instance.RegisterEvent(EEventType.Skill_Button_RedPoint_ShenTong, UpdateShenTongRed);
        CEventManager.Instance.RegisterEvent(EEventType.Skill_Button_RedPoint_StarSky, UpdateStarSkyRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.Skill_Button_RedPoint_TianFu, UpdateTianFuRedPoint);
        CEventManager.Instance.RegisterEvent<GameObject>(EEventType.Skill_Button_To_ChangeShenTongTab, SwitchChangeShenTongTab);
        CEventManager.Instance.RegisterEvent(EEventType.Skill_Button_To_TianFuTab, ShowResetTianFuPanel);

        // Refreshing at once sets the dots correctly without waiting for the first event.
        UpdateShenTongRed();
        UpdateStarSkyRedPoint();
        UpdateTianFuRedPoint();
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.Skill_Button_RedPoint_ShenTong, UpdateShenTongRed);
        CEventManager.Instance.UnRegisterEvent<TabType>(EEventType.SkillTabSwitch, SwitchTab);
        CEventManager.Instance.UnRegisterEvent(EEventType.Skill_Button_RedPoint_StarSky, UpdateStarSkyRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.Skill_Button_RedPoint_TianFu, UpdateTianFuRedPoint);
        CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.Skill_Button_To_ChangeShenTongTab, SwitchChangeShenTongTab);
        CEventManager.Instance.UnRegisterEvent(EEventType.Skill_Button_To_TianFuTab, ShowResetTianFuPanel);
    }

    #endregion
}
