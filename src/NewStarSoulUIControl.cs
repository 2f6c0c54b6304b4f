/*
 * Hosts the star soul window's four tabbed panels, attaching a logic component to each panel or to
 * its first child and switching between them. Awake binds objects by index, lets FunctionOpen hide
 * a gated tab button, computes all four red dots and then opens the tab remembered in the UI
 * cache. Each tab switch first deactivates every panel and component, then enables one, records
 * the choice with AddCacheUIInfo, initialises that component and highlights its button. While the
 * root object is enabled, events from other panels can switch tabs or re-run a single red-dot
 * check.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class NewStarSoulUIControl : ComponentBase
{
    
    private GameObject m_PeiYangPanel;
    private GameObject m_HuanHuaPanel;
    private GameObject m_ZhuanJingPanel;
    private GameObject m_TeZhiPanel;

    private GameObject m_PeiYangBtn;
    private GameObject m_HuanHuaBtn;
    private GameObject m_ZhuanJingBtn;
    private GameObject m_TeZhiBtn;

    private GameObject m_PeiYangRedPoint;
    private GameObject m_HuanHuaRedPoint;
    private GameObject m_ZhuanJingRedPoint;
    private GameObject m_TeZhiRedPoint;

    /// <summary>
    /// Item id whose backpack count, when at least one, lights the cultivate red dot.
    /// </summary>
    private int ExpItemId;

    private void InitAttr()
    {

    }
    /// <summary>
    /// Objects 0–3 are the panels, 4–7 their tab buttons, 8–11 the red dots, and 12–15 carry the
    /// ProUIButton clicks, so the list order must match. The components are attached here so they
    /// exist before SetAllPanelFalse or a tab handler fetches them; the ZhuanJing and TeZhi
    /// components sit on the first child of their panels.
    /// </summary>
    private void InitInspector()
    {
        AttributeList manager = GetAttrList();

        List<GameObject> m_lstGameObj = manager.m_lstGameObj;
        m_PeiYangPanel = m_lstGameObj[0];
        m_HuanHuaPanel = m_lstGameObj[1];
        m_ZhuanJingPanel = m_lstGameObj[2];
        m_TeZhiPanel = m_lstGameObj[3];

        m_PeiYangBtn = m_lstGameObj[4];
        m_HuanHuaBtn = m_lstGameObj[5];
        m_ZhuanJingBtn = m_lstGameObj[6];
        m_TeZhiBtn = m_lstGameObj[7];

        m_PeiYangRedPoint = m_lstGameObj[8];
        m_HuanHuaRedPoint = m_lstGameObj[9];
        m_ZhuanJingRedPoint = m_lstGameObj[10];
        m_TeZhiRedPoint = m_lstGameObj[11];

        List<UIButton> m_lstUIButton = manager.m_lstUIButton;
        m_lstUIButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));

        m_lstGameObj[12].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(BtnOnClickPeiYang));
        m_lstGameObj[13].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(BtnOnClickHuanHua));
        m_lstGameObj[14].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(BtnOnClickZhuanJing));
        m_lstGameObj[15].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(BtnOnClickTeZhi));

        CheckAndAddComp<NewStarSoulCultivate>(m_PeiYangPanel);
        CheckAndAddComp<StartSoulIllusion>(m_HuanHuaPanel);
        CheckAndAddComp<ZhuanJingLogic>(m_ZhuanJingPanel.transform.GetChild(0).gameObject);
        CheckAndAddComp<TeZhiUILogiccs>(m_TeZhiPanel.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Red dots are computed before Start opens a tab. HandleOnEnable is called directly so the tab
    /// and red-dot events are live before any enable event arrives.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        InitFunctionOpen();

        CheckTeZhiRedPoint();
        CheckZhuanJingRedPoint();
        CheckPeiYangRedPoint();
        CheckHuanHuaRedPoint();
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.ENET_ObjEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ENET_ObjDisable, HandleOnDisable);
    }

    /// <summary>
    /// Registers only the TeZhi button as hideable, then checks at once, so that tab can be hidden
    /// while the others stay.
    /// </summary>
    void InitFunctionOpen()
    {
        FunctionOpen fun = CheckAndAddComp<FunctionOpen>(rootTransform.Find("RightTabBtns").gameObject, true);
        fun.m_HideObjList = new List<GameObject>();
        fun.m_HideObjList.Add(rootTransform.Find("RightTabBtns/TeZhiBtn").gameObject);
        fun.CheckFunctionOpen();

    }

    /// <summary>
    /// Reads the last cached tab as the cached value modulo 10. The C# remainder keeps the sign, so
    /// a cache of -1 gives -1 and falls back to the cultivate tab. A non-negative digit that
    /// matches no tab type makes SwitchTab do nothing.
    /// </summary>
    void Start()
    {
        int LastTab = UIManager.GetCacheUIInfo() % 10;
        if (LastTab >= 0)
        {
            SwitchTab(LastTab);
        }
        else
        {
            BtnOnClickPeiYang();
        }
    }

    /// <summary>
    /// Reacts only for this root. It registers the handlers other panels use to jump between tabs
    /// or refresh one red dot, and HandleOnDisable removes the same delegates.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<int>(EEventType.ENET_StarSoulEnter, SwitchTab);
        CEventManager.Instance.RegisterEvent(EEventType.ENET_StarSoulCheckTeZhiRedPoint, CheckTeZhiRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ENET_StarSoulCheckZhuanJingRedPoint, CheckZhuanJingRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ENET_StarSoulCheckPeiYangRedPoint, CheckPeiYangRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ENET_StarSoulCheckHuanHuaRedPoint, CheckHuanHuaRedPoint);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ENET_StarSoulToZhuanJing, SwitchToZhuanJingPage);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ENET_StarSoulEnter, SwitchTab);
        CEventManager.Instance.UnRegisterEvent(EEventType.ENET_StarSoulCheckTeZhiRedPoint, CheckTeZhiRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ENET_StarSoulCheckZhuanJingRedPoint, CheckZhuanJingRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ENET_StarSoulCheckPeiYangRedPoint, CheckPeiYangRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ENET_StarSoulCheckHuanHuaRedPoint, CheckHuanHuaRedPoint);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ENET_StarSoulToZhuanJing, SwitchToZhuanJingPage);
    }
    /// <summary>
    /// Drops the event subscriptions first, then the enable and disable listeners, mirroring Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ENET_ObjEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ENET_ObjDisable, HandleOnDisable);
    }

    #region CheckRedPoints
    /// <summary>
    /// The dot is off when the level has no row, or when the level is at step ESS_21, sublevel 9.
    /// Otherwise it is on when daily rolls remain or the exp item is held. Rolls are decoded as in
    /// the roll panel: the last two digits are the count, and a mismatch with CheckRefreshTime
    /// resets it to 0.
    /// </summary>
    void CheckPeiYangRedPoint()
    {
        bool IsTimesZero = false;
        bool IsExpItemEnough = false;
        int CurLevel = GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl;
        Tab_XingHunLevelUp XingHunInfo = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(CurLevel);
        if (XingHunInfo == null)
        {
            m_PeiYangRedPoint.SetActive(false);
            return;
        }
        if (XingHunInfo.Step == (int)EStarSoulStepType.ESS_21 && XingHunInfo.SubLevel == 9)
        {
            m_PeiYangRedPoint.SetActive(false);
            return;
        }
        int CountDate = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_XingHunTimes);
        int RollCount = CountDate % 100;
        if (Shark.TimeCheckHelp.CheckRefreshTime(CountDate / 100, ERefreshType.ERT_Daily) != CountDate / 100)
        {
            RollCount = 0;
        }
        int ItemCountDate = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_XingHunJinJie_ItemBuyCounts);
        int ItemRollCount = ItemCountDate % 100;
        if (Shark.TimeCheckHelp.CheckRefreshTime(ItemCountDate / 100, ERefreshType.ERT_Daily) != ItemCountDate / 100)
        {
            ItemRollCount = 0;
        }
        // True when rolls remain: with 0 bought and 1 used, 3 + 0 - 1 = 2, which is above 0.
        if (3 + ItemRollCount - RollCount > 0)
        {
            IsTimesZero = true;
        }
        else
        {
            IsTimesZero = false;
        }

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ExpItemId) >= 1)
        {
            IsExpItemEnough = true;
        }
        else
        {
            IsExpItemEnough = false;
        }
        m_PeiYangRedPoint.SetActive(IsTimesZero || IsExpItemEnough);
    }
    /// <summary>
    /// Lights the dot for the first not-yet-activated soul of the player's sect group whose unlock
    /// conditions all hold, and turns it off when no soul qualifies. A soul with an empty condition
    /// list counts as unlockable.
    /// </summary>
    void CheckHuanHuaRedPoint()
    {
        int CurLevelLevel = GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl;
        foreach (KeyValuePair<int, Tab_XingHunUnitBase> item in DataInstance<Tab_XingHunUnitBase>.Instance.GetData())
        {
            Tab_XingHunUnitBase StarSoulRef = item.Value;
            //加入的是本宗门的幻魂，且没激活
            XingHunData XingHunData = GameManager.gameManager.PlayerDataPool.XingHunData;
            // Sect ids are compared by tens, so 23 and 27 both give 2 and match.
            if (GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 == StarSoulRef.MenPai / 10 &&
                !XingHunData.IsActivityStarSoul(StarSoulRef.ID))
            {
                bool CanLight = true;
                // Checking stops at the first failing condition. Negative types, and types outside
                // the three cases, pass.
                for (int IndexTypeList = 0; IndexTypeList < StarSoulRef.UnLockTypeList.Count; IndexTypeList++)
                {
                    int ItemUnLockType = StarSoulRef.UnLockTypeList[IndexTypeList];
                    if (ItemUnLockType >= 0)//类型
                    {
                        switch (ItemUnLockType)
                        {
                            // The level condition reads the parameter at the same index as its
                            // type.
                            case (int)EStarSoulLockType.ESLT_LEVEL://等级
                                {
                                    if (CurLevelLevel < StarSoulRef.UnLockParamList[IndexTypeList])
                                    {
                                        CanLight = false;
                                    }
                                    break;
                                }
                            // The achievement condition requires a ZhuanJing unit to exist for the
                            // parameter id.
                            case (int)EStarSoulLockType.ESLT_ACH://成就
                                {
                                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDZhuanJingUnitData ZhuanjingInfo = GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnit(StarSoulRef.UnLockParamList[IndexTypeList]);
                                    if(ZhuanjingInfo == null)
                                    {
                                        CanLight = false;
                                    }
                                    break;
                                }
                            // The item condition always reads parameter 0 as the item id and
                            // parameter 1 as the required count, whatever its own index.
                            case (int)EStarSoulLockType.ESLT_ITEM://精魄
                                {
                                    int HaveItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(StarSoulRef.UnLockParamList[0]);
                                    if (HaveItemCount < StarSoulRef.UnLockParamList[1])
                                    {
                                        CanLight = false;
                                    }
                                    break;
                                }
                        }
                        
                    }
                    if (!CanLight)
                    {
                        break;
                    }
                }
                if(CanLight)
                {
                    m_HuanHuaRedPoint.SetActive(true);
                    return;
                }
            }
        }
        m_HuanHuaRedPoint.SetActive(false);
    }
    /// <summary>
    /// Also re-runs the HuanHua check, because achievement conditions there read the ZhuanJing
    /// units.
    /// </summary>
    void CheckZhuanJingRedPoint()
    {
        XingHunData XingHunData = GameManager.gameManager.PlayerDataPool.XingHunData;

        bool IsActiveReward = XingHunData.CheckZhuanJingRedPoint();
        m_ZhuanJingRedPoint.SetActive(IsActiveReward);
        CheckHuanHuaRedPoint();
    }
    void CheckTeZhiRedPoint()
    {
        XingHunData XingHunData = GameManager.gameManager.PlayerDataPool.XingHunData;

        bool IsActiveReward = XingHunData.CheckTeZhiRedPoint();
        m_TeZhiRedPoint.SetActive(IsActiveReward);
    }
    #endregion
    //跳转到转晶相应内容反馈
    void SwitchToZhuanJingPage(int nAchvId)
    {
        // Stored on the player data before switching, so the id is already set when the ZhuanJing
        // component's ProcessInit runs.
        GameManager.gameManager.PlayerDataPool.ShowXingHunZhuanJingId = nAchvId;
        SwitchTab((int)EXingHunBtnType.EXBT_ZHUANJING);
    }

    /// <summary>
    /// Maps a tab type to its handler, and values that match no case are ignored. Registered for
    /// ENET_StarSoulEnter, so that event can change tabs.
    /// </summary>
    public void SwitchTab(int info)
    {
        switch (info)
        {
            case (int)EXingHunBtnType.EXBT_PEIYANG:
                BtnOnClickPeiYang();
                break;
            case (int)EXingHunBtnType.EXBT_HUANHUA:
                BtnOnClickHuanHua();
                break;
            case (int)EXingHunBtnType.EXBT_ZHUANJING:
                BtnOnClickZhuanJing();
                break;
            case (int)EXingHunBtnType.EXBT_TEZHI:
                BtnOnClickTeZhi();
                break;
        }
    }

    /// <summary>
    /// Tab handlers share one order: clear every panel, cache the tab for the next open, activate
    /// the panel, re-enable and initialise its component, then highlight the button.
    /// </summary>
    void BtnOnClickPeiYang()
    {
        SetAllPanelFalse();
        UIManager.AddCacheUIInfo((int)EXingHunBtnType.EXBT_PEIYANG);
        m_PeiYangPanel.SetActive(true);
        NewStarSoulCultivate Com = CheckAndAddComp<NewStarSoulCultivate>(m_PeiYangPanel, true);
        Com.SetRootObjActive(true);
        Com.ProcessInit(null);
        Com.InitFakeObj();
        SetRightBtnTrue(m_PeiYangBtn);
    }

    /// <summary>
    /// Also repoints the model texture using the component's own fake-object id.
    /// </summary>
    void BtnOnClickHuanHua()
    {
        SetAllPanelFalse();
        UIManager.AddCacheUIInfo((int)EXingHunBtnType.EXBT_HUANHUA);
        m_HuanHuaPanel.SetActive(true);
        StartSoulIllusion Com = CheckAndAddComp<StartSoulIllusion>(m_HuanHuaPanel, true);
        Com.SetRootObjActive(true);
        Com.ProcessInit(null);
        Com.UpdateFakeObj(Com.GetShowFakeObjId());
        SetRightBtnTrue(m_HuanHuaBtn);
    }

    /// <summary>
    /// The component lives on the panel's first child, not on the panel itself.
    /// </summary>
    void BtnOnClickZhuanJing()
    {
        SetAllPanelFalse();
        UIManager.AddCacheUIInfo((int)EXingHunBtnType.EXBT_ZHUANJING);
        m_ZhuanJingPanel.SetActive(true);
        ZhuanJingLogic ComPt1 = CheckAndAddComp<ZhuanJingLogic>(m_ZhuanJingPanel.transform.GetChild(0).gameObject, true);
        ComPt1.SetRootObjActive(true);
        ComPt1.ProcessInit(null);
        SetRightBtnTrue(m_ZhuanJingBtn);
    }

    void BtnOnClickTeZhi()
    {
        SetAllPanelFalse();
        UIManager.AddCacheUIInfo((int)EXingHunBtnType.EXBT_TEZHI);
        m_TeZhiPanel.SetActive(true);
        TeZhiUILogiccs ComPt1 = CheckAndAddComp<TeZhiUILogiccs>(m_TeZhiPanel.transform.GetChild(0).gameObject, true);
        ComPt1.SetRootObjActive(true);
        ComPt1.ProcessInit(null);
        SetRightBtnTrue(m_TeZhiBtn);
    }
    /// <summary>
    /// Deactivates all panels and their components and resets every tab button to its inactive
    /// look, so the following handler starts with no tab active.
    /// </summary>
    void SetAllPanelFalse()
    {
        m_PeiYangPanel.SetActive(false);
        m_HuanHuaPanel.SetActive(false);
        m_ZhuanJingPanel.SetActive(false);
        m_TeZhiPanel.SetActive(false);

        NewStarSoulCultivate Com = CheckAndAddComp<NewStarSoulCultivate>(m_PeiYangPanel, true);
        Com.SetRootObjActive(false);
        StartSoulIllusion Com1 = CheckAndAddComp<StartSoulIllusion>(m_HuanHuaPanel, true);
        Com1.SetRootObjActive(false);
        ZhuanJingLogic ComPt1 = CheckAndAddComp<ZhuanJingLogic>(m_ZhuanJingPanel.transform.GetChild(0).gameObject, true);
        ComPt1.SetRootObjActive(false);
        TeZhiUILogiccs ComPt2 = CheckAndAddComp<TeZhiUILogiccs>(m_TeZhiPanel.transform.GetChild(0).gameObject, true);
        ComPt2.SetRootObjActive(false);


        SetRightBtnFalse(m_PeiYangBtn);
        SetRightBtnFalse(m_HuanHuaBtn);
        SetRightBtnFalse(m_ZhuanJingBtn);
        SetRightBtnFalse(m_TeZhiBtn);
    }
    /// <summary>
    /// Each tab button needs children named ActivityBtn and InactiveBtn. Transform.Find returns
    /// null for a missing one, and the SetActive call then throws.
    /// </summary>
    void SetRightBtnFalse(GameObject vObj)
    {
        vObj.transform.Find("ActivityBtn").gameObject.SetActive(false);
        vObj.transform.Find("InactiveBtn").gameObject.SetActive(true);
    }
    void SetRightBtnTrue(GameObject vObj)
    {
        vObj.transform.Find("ActivityBtn").gameObject.SetActive(true);
        vObj.transform.Find("InactiveBtn").gameObject.SetActive(false);
    }
    /// <summary>
    /// Switches tabs by button object. Unlike BtnOnClickPeiYang and the other tab handlers, it
    /// calls neither SetRootObjActive(true) nor ProcessInit on the chosen component. An
    /// unrecognised object leaves every panel hidden.
    /// </summary>
    public void BtnOnClick(GameObject vObj)
    {
        SetAllPanelFalse();
        if (vObj == m_PeiYangBtn)
        {
            UIManager.AddCacheUIInfo((int)EXingHunBtnType.EXBT_PEIYANG);
            m_PeiYangPanel.SetActive(true);
            NewStarSoulCultivate Com = CheckAndAddComp<NewStarSoulCultivate>(m_PeiYangPanel, true);
            Com.InitFakeObj();
            SetRightBtnTrue(m_PeiYangBtn);
        }
        else if (vObj == m_HuanHuaBtn)
        {
            UIManager.AddCacheUIInfo((int)EXingHunBtnType.EXBT_HUANHUA);
            m_HuanHuaPanel.SetActive(true);
            StartSoulIllusion Com = CheckAndAddComp<StartSoulIllusion>(m_HuanHuaPanel, true);
            Com.UpdateFakeObj(Com.GetShowFakeObjId());
            SetRightBtnTrue(m_HuanHuaBtn);
        }
        else if (vObj == m_ZhuanJingBtn)
        {
            UIManager.AddCacheUIInfo((int)EXingHunBtnType.EXBT_ZHUANJING);
            m_ZhuanJingPanel.SetActive(true);
            SetRightBtnTrue(m_ZhuanJingBtn);
        }
        else if (vObj == m_TeZhiBtn)
        {
            UIManager.AddCacheUIInfo((int)EXingHunBtnType.EXBT_TEZHI);
            m_TeZhiPanel.SetActive(true);
            SetRightBtnTrue(m_TeZhiBtn);
        }
    }

    /// <summary>
    /// Plays a sound effect, then closes this UI by its numeric id.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1);
        UIManager.CloseUI(429);
    }
    
    
}
