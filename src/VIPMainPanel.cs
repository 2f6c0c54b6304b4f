/*
 * Runs a tabbed VIP and recharge window. Awake takes its widgets by index from the attribute list,
 * wires each tab's inactive button to a switch method, attaches a logic component to each content
 * panel and subscribes to the global panel load and unload events. When a load event names this
 * panel's root, HandleOnEnable refreshes the red-point markers, sends a VIP invest request,
 * destroys tab buttons whose open conditions fail, registers the tab-switch events and calls Start
 * to pick the opening tab. Every switch path ends in SetActiveContentTab, which shows one content
 * panel, flips the button states and records the tab in the UI cache. HandleOnDisable and Dispose
 * undo the registrations.
 */
using Games.GlobeDefine;
using Shark;
using UnityEngine;
using EVIPPanelTag = Games.GlobeDefine.GameDefine_Globe.EVIPPanelTag;

/// <summary>

/// VIP 主界面逻辑

/// </summary>

public class VIPMainPanel : ComponentBase
{
    // Tab group

    public UIAttributePage RightTabAttributePage;

    //右侧面板按钮父对象

    public GameObject RightTabBtns;

    //月卡

    public GameObject m_YueKaPanel;

    //vip投资

    public GameObject m_VIPInvestPanel;

    //元宝投资

    public GameObject m_YuanBaoInvestPanel;

    //元宝投资+

    public GameObject m_YuanBaoInvestPlusPanel;

    //充值

    public GameObject m_Recharge;

    //充值返利

    public GameObject m_RechargeGift;

    public GameObject m_VIPPanel;

    //界面容器

    public GameObject m_panelContainer;

    //元宝投资按钮

    public GameObject m_YuanBaoBtn;

    //元宝投资+按钮

    public GameObject m_YuanBaoPlusBtn;

    //tabs排列

    public UIGrid m_Grid;

    //红点

    public GameObject m_YueKaRedPoint;

    //红点

    public GameObject m_VipInvestRedPoint;

    //红点
    public GameObject m_YuanBaoInvestRedPoint;

    //红点
    public GameObject m_YuanBaoInvestPlusRedPoint;

    //红点

    public GameObject m_RechargeGiftRedPoint;

    //新图标

    public GameObject m_RechargeGiftTag;
    //红点

    public GameObject m_RechargeRedPoint;

    public GameObject m_CloseBtn;
    //充返

    public GameObject m_RMBGiftPanel;
    /// <summary>
    /// Red point for the RMB gift tab. Start and ClearRmbRedPoint mirror
    /// PlayerDataPool.RMBGiftRedPoint onto it.
    /// </summary>
    public GameObject m_RMGGiftRedPoint;
    /// <summary>

    /// 当前显示的标签页

    /// </summary>

    EVIPPanelTag m_currentTabIndex;

    /// <summary>

    /// 刷新开放等级

    /// </summary>

    public const int YuanBaoInvestOpen = 100;

    /// <summary>
    /// Used with YuanBaoInvestOpen in IsYuanBaoInvestOpen. Because both are 100, a level-100 player
    /// passes on level alone, and only levels above 100 also need IsCanYuanBaoInvest.
    /// </summary>
    public const int YuanBaoInvestEnd = 100;

    /// <summary>
    /// While true, every switch method returns at once and Start does not fall back to the Recharge
    /// tab.
    /// </summary>
    private bool m_bLoading;
    public bool m_bIsFirstLoad = true;
    #region 初始化

    public override void Awake()
    {
        // These indices must follow the order of the prefab's attribute list. Inserting or
        // removing one entry shifts every field after it.
        var _objList = GetAttrList().m_lstGameObj;

        RightTabAttributePage = _objList[0].GetComponent<UIAttributePage>();
        RightTabBtns = _objList[1];
        m_YueKaPanel = _objList[2];
        m_VIPInvestPanel = _objList[3];
        m_YuanBaoInvestPanel = _objList[4];
        m_YuanBaoInvestPlusPanel = _objList[5];
        m_Recharge = _objList[6];
        m_RechargeGift = _objList[7];
        m_VIPPanel = _objList[8];
        m_panelContainer = _objList[9];
        m_YuanBaoBtn = _objList[10];
        m_YuanBaoPlusBtn = _objList[11];
        m_Grid  = _objList[12].GetComponent<UIGrid>();
        m_YueKaRedPoint = _objList[13];
        m_VipInvestRedPoint = _objList[14];
        m_YuanBaoInvestRedPoint = _objList[15];
        m_YuanBaoInvestPlusRedPoint = _objList[16];
        m_RechargeGiftRedPoint = _objList[17];
        m_RechargeGiftTag = _objList[18];
        m_RechargeRedPoint = _objList[19];
        m_CloseBtn   = _objList[20];
        m_RMBGiftPanel = _objList[21];
        m_RMGGiftRedPoint = _objList[22];
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        // Each path must exist under RightTabBtns. Transform.Find returns null for a missing
        // child, and reading .gameObject on that null throws, which stops Awake.
        UIEventListener.Get(RightTabBtns.transform.Find("Recharge/InactiveBtn").gameObject).onClick = SwitchRechargeTag; //充值
        UIEventListener.Get(RightTabBtns.transform.Find("RechargeGiftTag/InactiveBtn").gameObject).onClick = SwitchRechargeGiftTag; //充值返利
        UIEventListener.Get(RightTabBtns.transform.Find("YuanBaoInvestTag/InactiveBtn").gameObject).onClick = SwitchYuanBaoInvestTag; //元宝投资

        UIEventListener.Get(RightTabBtns.transform.Find("YueKaTag/InactiveBtn").gameObject).onClick = SwitchYueKaTag; //月卡
        UIEventListener.Get(RightTabBtns.transform.Find("VipTag/InactiveBtn").gameObject).onClick = SwitchVIPPanel; //vip
        UIEventListener.Get(RightTabBtns.transform.Find("VIPInvestTag/InactiveBtn").gameObject).onClick = SwitchVIPInvestTag; //Vip投资
        UIEventListener.Get(RightTabBtns.transform.Find("YuanBaoInvestPlusTag/InactiveBtn").gameObject).onClick = SwitchYuanBaoInvestPlusTag; //元宝投资+
        UIEventListener.Get(RightTabBtns.transform.Find("RMBGiftTag/InactiveBtn").gameObject).onClick = SwitchRMBGiftTag; //充返礼 


        // Each content panel gets its logic component here, before any tab is activated, so
        // switching later only changes visibility.
        CheckAndAddComp<VIPInvestUILogic>(m_VIPInvestPanel);
        CheckAndAddComp<YueKaPanel>(m_YueKaPanel);
        CheckAndAddComp<YuanBaoInvestLogic>(m_YuanBaoInvestPanel);
        CheckAndAddComp<RechargeGiftPanel>(m_RechargeGift);
        CheckAndAddComp<VipUILogic>(m_VIPPanel);
        m_YuanBaoInvestPlusPanel.AddComponent(typeof(YuanBaoInvestPlusLogic));
        CheckAndAddComp<YuanBaoInvestPlusLogic>(m_YuanBaoInvestPlusPanel);
        CheckAndAddComp<RechargePanel>(m_Recharge);
        CheckAndAddComp<RMBGiftPanel>(m_RMBGiftPanel);

        // Runs the enable path once with the panel's own root name so that the name check passes.
        // Later openings arrive through the load-complete event registered next.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_LOAD_PANEL_COMPLETE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_UNLOAD_PANEL_COMPLETE, HandleOnDisable);
    }
    private void Start()
    {
        // Keeps the last decimal digit of the cached value and casts it to the tab enum. For
        // example, 27 % 10 = 7. In C# a negative cached value gives a negative remainder, which
        // takes the else branch.
        int nIndex = UIManager.GetCacheUIInfo() % 10; 
        if (nIndex >= 0)
        {
            SwitchTab((EVIPPanelTag)nIndex);
        }
        else
        {
            // Recharge is the fallback only when no tab has been set yet, because the enum field
            // still holds its default of 0, and no load is in progress.
            if (m_currentTabIndex == 0 && !m_bLoading)
            {
                SetActiveContentTab(EVIPPanelTag.Recharge);
            }
        }
        // The marker states are read fresh from the data pool and the red-point manager each time
        // Start runs.
        m_RMGGiftRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint);
        bool bIsOpen = GameManager.gameManager.UpAndRedPointManager.CheckVipInvcestRedPoint();
        m_VipInvestRedPoint.SetActive(bIsOpen);
    }
    /// <summary>
    /// Handler for UI_BtnRechargeRedPoint, which lets other code light or hide the recharge tab
    /// marker.
    /// </summary>
    private void ShowRechargeRedPoint(bool bShow)
    {
        m_RechargeRedPoint.SetActive(bShow);
    }
    //初始化函数
    public void HandleOnEnable(string str)
    {
        // Load events are broadcast for every panel, so only the event naming this panel's root
        // continues.
        if (!IsEqualObjName(str))
            return;

        CheckRedPoint();
        // This registration repeats on every enable. HandleOnDisable removes it, so the two calls
        // must stay paired or CheckRedPoint would be subscribed more than once.
        CEventManager.Instance.RegisterEvent(EEventType.UI_VipData_Change, CheckRedPoint);
        //充值返利
        if (ServerTimeHelper.CurServerTime - GameManager.gameManager.PlayerDataPool.RechargeGiftTime > 604800000)
        {
            // Past the threshold, the new-tag icon is destroyed rather than hidden. Inside it, the
            // icon is shown.
            UnityEngine.Object.DestroyImmediate(m_RechargeGiftTag);
        }
        else
        {
            m_RechargeGiftTag.SetActive(true);
        }
        //CG_VIPInvest_Ask
        var protocol = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_VIPInvest_Ask();
        // The request goes out on every enable so that the VIP investment data is current while
        // the window is open.
        protocol.OptType = 2;
        Shark.NetworkSystem.Instance.SendMessage(protocol);
        // Both checks run here with their default false argument for the side effect. Any feature
        // that is not open has its tab button destroyed, and the grid reposition then closes the
        // gap.
        IsYuanBaoInvestOpen();
        IsYuanBaoInvestPlusOpen();
        m_Grid.Reposition();

        // These events let other UI open a specific tab of this window, or drive the recharge red
        // point, while it is shown.
        CEventManager.Instance.RegisterEvent<GameObject>(EEventType.UI_TouChuang_Open, SwitchRechargeTag);
        CEventManager.Instance.RegisterEvent<GameObject>(EEventType.UI_TouChuang_Open2, SwitchYuanBaoInvestTag);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_VipClickBtn, SwitchTag);
        CEventManager.Instance.RegisterEvent<GameObject>(EEventType.UI_TouChuang_Open3, SwitchYuanBaoInvestPlusTag);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.UI_BtnRechargeRedPoint, ShowRechargeRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.UI_CLEAR_RMB_RED_POINT, ClearRmbRedPoint);
        // Start is called by hand at the end of every enable, so the opening tab and red points
        // refresh on each show and not just once.
        Start();
    }

    /// 释放
    public void HandleOnDisable(string str)
    {
        // Only the unload event naming this panel continues. Every handler registered in
        // HandleOnEnable is removed below.
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.UI_TouChuang_Open2, SwitchYuanBaoInvestTag);
        CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.UI_TouChuang_Open3, SwitchYuanBaoInvestPlusTag);
        CEventManager.Instance.UnRegisterEvent(EEventType.UI_VipData_Change, CheckRedPoint);
        CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.UI_TouChuang_Open, SwitchRechargeTag);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.UI_BtnRechargeRedPoint, ShowRechargeRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.UI_CLEAR_RMB_RED_POINT, ClearRmbRedPoint);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_VipClickBtn, SwitchTag);
        // When RechargePanel.IsFirstRecharge returns false, the today-recharge red point flag is
        // cleared and listeners are told that the VIP data changed.
        if (RechargePanel.IsFirstRecharge() == false)
        {
            GameManager.gameManager.PlayerDataPool.ShowTodayRechargeRedPoint = false;
            CEventManager.Instance.FireEvent(EEventType.UI_VipData_Change);
        }
        // This panel's own UI_VipData_Change handler was just unregistered, so its markers are
        // refreshed explicitly.
        CheckRedPoint();
        // 充值红点
        CEventManager.Instance.FireEvent(EEventType.UI_VipData_Change);
    }


    /// <summary>

    /// 切换标签页

    /// </summary>

    /// <param name="nIndex"></param>

    public void SwitchTag(int nIndex)
    {
        // Maps the numeric codes carried by UI_VipClickBtn to the switch methods. These codes are
        // this method's own numbering, not enum values. Any other code, including 0, opens
        // Recharge. Each case passes null because the switch methods never read the clicked
        // object.
        switch (nIndex)
        {
            case 3://充值

                {
                    SwitchRechargeTag(null);
                }
                break;
            case 6://Vip

                {
                    SwitchVIPPanel(null);
                }
                break;
            case 2://Vip投资

                {
                    SwitchVIPInvestTag(null);
                }
                break;

            case 5://充值返利
                {
                    SwitchRechargeGiftTag(null);
                }
                break;
            case 8://充返礼
                {
                    SwitchRMBGiftTag(null);
                }
                break;
            case 7://元宝投资+
                {
                    SwitchYuanBaoInvestPlusTag(null);
                }
                break;
            case 4://元宝投资
                {
                    SwitchYuanBaoInvestTag(null);
                }
                break;
            case 1://月卡
                {
                    SwitchYueKaTag(null);
                }
                break;
            default:
                SwitchRechargeTag(null);
                break;

        }
    }
    /// <summary>

    /// 元宝投资+开启条件

    /// </summary>

    public bool IsYuanBaoInvestPlusOpen(bool isRed = false)
    {
        //读取玩家等级
        int nPlayerLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        //读取需求
        Shark.Tab_ClientConfig ClientConfigRaw = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(2600);
        // A missing config row closes the feature without destroying the button.
        if (ClientConfigRaw == null)
        {
            return false;
        }
        //比较本地等级
        if (nPlayerLevel < ClientConfigRaw.Param)
        {
            // When isRed is true the method is only queried, as the red-point code does. It
            // returns the result and leaves the button in place.
            if (!isRed)
            {
                UnityEngine.Object.DestroyImmediate(m_YuanBaoPlusBtn);
            }
            return false;
        }
        //查看任务开启
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_YBInvestType)) != 3)
        {
            // The second gate requires the mission data for MDID_YBInvestType to be exactly 3.
            if (!isRed)
            {
                UnityEngine.Object.DestroyImmediate(m_YuanBaoPlusBtn);
            }
            return false;
        }
        // The third gate is IsCanYuanBaoInvestPlus. It fails only when every slot of type 13 has
        // its receive bit set.
        if (IsCanYuanBaoInvestPlus() == false)
        {
            if (!isRed)
            {
                UnityEngine.Object.DestroyImmediate(m_YuanBaoPlusBtn);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Trace for the level checks: at level 99 the level is below YuanBaoInvestOpen, so it returns
    /// false. At level 100 it returns true without checking investments. At level 101 it returns
    /// false if IsCanYuanBaoInvest is false.
    /// </summary>
    public bool IsYuanBaoInvestOpen(bool IsRed = false)
    {
        //读取玩家等级
        int PlayerLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        //比较本地等级
        if (PlayerLevel < YuanBaoInvestOpen)
        {
            if (!IsRed)
            {
                UnityEngine.Object.DestroyImmediate(m_YuanBaoBtn);
            }
            return false;
        }
        // This is computed before the level test, but only matters above YuanBaoInvestEnd.
        bool IsAllOpen = IsCanYuanBaoInvest();
        if (PlayerLevel > YuanBaoInvestEnd && IsAllOpen == false)
        {
            if (!IsRed)
            {
                UnityEngine.Object.DestroyImmediate(m_YuanBaoBtn);
            }
            return false;
        }

        return true;
    }
    /// <summary>
    /// Clears the stored flag and then mirrors it, so the next Start also keeps the marker hidden.
    /// </summary>
    public void ClearRmbRedPoint()
    {
        GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint = false;
        m_RMGGiftRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.RMBGiftRedPoint);
    }

    /// <summary>
    /// 判断是否也开启元宝投资+
    /// </summary>
    /// <returns></returns>
    public bool IsCanYuanBaoInvestPlus()
    {
        // Reads the current plus-invest type from mission data. If no type row exists, or the type
        // is anything other than 13, the feature counts as available.
        int YbType = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_YBInvestType2);
        if (Shark.DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(YbType) == null)
        {
            return true;
        }
        else if (YbType == 13)
        {
            // For type 13, it scans the invest rows whose ID / 100 equals the type. For example,
            // ID 1305 gives type 13 and slot 5.
            foreach (var item in Shark.DataInstance<Shark.Tab_YuanBaoInvest>.Instance.GetData())
            {
                if ((item.Value.ID / 100) == YbType)
                {
                    int PlayerLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
                    // The last two digits of the ID pick the bit that GetYuanBaoInvestPlus tests.
                    int Index = item.Value.ID % 100;
                    if (GetYuanBaoInvestPlus(Index))
                    {
                        return true;
                    }
                }
            }
            // Every slot of this type has its bit set, so the plus tab is treated as closed.
            return false;
        }
        return true;
       
    }
    public bool IsCanYuanBaoInvest()
    {
        // Works the same way as IsCanYuanBaoInvestPlus, but uses the MDID_YBInvestType value and
        // special type 3. For example, row ID 307 gives slot 7.
        int YbType = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_YBInvestType);
        if (Shark.DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(YbType) == null)
        {
            return true;
        }
        else if (YbType == 3)
        {
            foreach (var item in Shark.DataInstance<Shark.Tab_YuanBaoInvest>.Instance.GetData())
            {
                if ((item.Value.ID / 100) == YbType)
                {
                    int PlayerLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
                    int Index = item.Value.ID % 100;
                    if (GetYuanBaoInvest(Index))
                    {
                        return true;
                    }
                }
            }
            // Every type-3 slot has its MDID_YBInvestOpen bit set, so IsYuanBaoInvestOpen will
            // close the tab above YuanBaoInvestEnd.
            return false;
        }
        return true;
    }
    public bool GetYuanBaoInvest(int Index)
    {
        // Tests bit Index of the mask and returns true when that bit is clear. With mask 0b0101,
        // Index 1 gives 0101 & 0010 = 0, so true; Index 2 gives 0100, so false. For an int, C#
        // uses only the low five bits of the shift count, so Index 32 tests bit 0.
        if (((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_YBInvestOpen))&(1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获得元宝投资+奖励领取情况
    /// </summary>
    /// <param name="Index"></param>
    /// <returns></returns>
    public bool GetYuanBaoInvestPlus(int Index)
    {
        // Uses the same bit test as GetYuanBaoInvest, but on the MDID_YBInvestReceive2 mask. A
        // clear bit returns true.
        if (((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_YBInvestReceive2)) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>

    /// 关闭所有界面

    /// </summary>

    private void CloseAllPanel()
    {

        // Hides all eight content panels so that SetActiveContentTab can then show exactly one.
        m_YueKaPanel.SetActive(false);

        m_VIPInvestPanel.SetActive(false);

        m_YuanBaoInvestPanel.SetActive(false);

        m_YuanBaoInvestPlusPanel.SetActive(false);

        m_Recharge.SetActive(false);

        m_RechargeGift.SetActive(false);

        m_VIPPanel.SetActive(false);

        m_RMBGiftPanel.SetActive(false);
    }

    /// <summary>

    /// 显示标签页的内容面板

    /// </summary>


    private void SetActiveContentTab(EVIPPanelTag tabIndex)
    {
        // A tab whose button has been removed cannot be shown.
        if (RightTabBtns.transform.Find(tabIndex.ToString()) == null)
        {
            // Returning here leaves the current panel, the button states and the cached tab
            // unchanged.
            return;
        }
        // An enum value without a case below leaves every content panel hidden but still updates
        // the button states.
        CloseAllPanel();

        switch (tabIndex)
        {
            case EVIPPanelTag.YueKaTag:

                m_YueKaPanel.SetActive(true);

                break;

            case EVIPPanelTag.VIPInvestTag:

                m_VIPInvestPanel.SetActive(true);

                break;

            case EVIPPanelTag.Recharge:

                m_Recharge.SetActive(true);
                // Gives the recharge panel a back-reference to this window every time the tab is
                // shown.
                CheckAndAddComp<RechargePanel>(m_Recharge).m_parentPanel = this;
                break;

            case EVIPPanelTag.YuanBaoInvestTag:

                // The first visit after the first recharge marks the tab as seen and broadcasts
                // the change, which clears the "never opened" part of its red point.
                if (GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZi == false && IsOpenFirstRecharge())
                {
                    GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZi = true;
                    CEventManager.Instance.FireEvent(EEventType.UI_VipData_Change);
                }
                // The marker is recomputed straight away, because this panel may not be listening
                // to the change event it just fired.
                YuanBaoInvestRedPoint();
                m_YuanBaoInvestPanel.SetActive(true);

                break;

            case EVIPPanelTag.RechargeGiftTag:

                m_RechargeGift.SetActive(true);

                break;

            case EVIPPanelTag.VipTag:

                m_VIPPanel.SetActive(true);

                break;

            case EVIPPanelTag.YuanBaoInvestPlusTag:

                // Unlike the plain invest tab, the plus tab is marked as seen on its first visit
                // without any recharge condition.
                if (GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZiPlus == false)
                {
                    GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZiPlus = true;
                    CEventManager.Instance.FireEvent(EEventType.UI_VipData_Change);
                }
                m_YuanBaoInvestPlusPanel.SetActive(true);
                break;
            case EVIPPanelTag.RMBGiftTag:
                m_RMBGiftPanel.SetActive(true);
                break;

        }

        // Set Tab Status

        for (int i = 0; i < RightTabBtns.transform.childCount; i++)
        {
            // Every child of RightTabBtns must have ActivityBtn and InactiveBtn children. Find
            // returns null otherwise, and the next .gameObject throws.
            RightTabBtns.transform.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);

            RightTabBtns.transform.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);

        }
        // Tab buttons are located by the enum's ToString, so each button object must be named
        // exactly after its enum value.
        RightTabBtns.transform.Find(tabIndex.ToString() + "/ActivityBtn").gameObject.SetActive(true);

        RightTabBtns.transform.Find(tabIndex.ToString() + "/InactiveBtn").gameObject.SetActive(false);
        m_currentTabIndex = tabIndex;
        // The selection is stored through UIManager.AddCacheUIInfo, and Start reads it back
        // through GetCacheUIInfo to restore the tab.
        UIManager.AddCacheUIInfo((int)m_currentTabIndex);
        m_Grid.Reposition();

    }

    /// <summary>

    /// 切换页面

    /// </summary>

    /// <param name="type"></param>

    private void SwitchTab(EVIPPanelTag type)
    {
        // After showing the tab, SwitchTab also invokes the inactive button's onClickObj delegate,
        // if one is set, so whatever hooks that button runs as if it had been clicked.
        if (m_bLoading)
        {
            return;
        }
        SetActiveContentTab(type);
        Transform tabT = RightTabBtns.transform.Find(type.ToString());
        GameObject tab = tabT == null ? null : tabT.gameObject;
        if (tab != null)
        {
            // A button that was destroyed earlier makes tabT null, which skips the delegate call.
            ProUIButton pb = tab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (pb != null && pb.onClickObj != null)
            {
                pb.onClickObj(pb);
            }
        }
    }

    /// <summary>

    /// 点击关闭

    /// </summary>

    /// <param name="vObj"></param>

    public void OnClickClose(GameObject vObj)
    {

        // Hides the container, plays the close sound, then asks UIManager to close the window by
        // its numeric id.
        m_panelContainer.SetActive(false);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
        UIManager.CloseUI(309);
    }

    /// <summary>

    /// 切换月卡页面

    /// </summary>

    /// <param name="vObj"></param>

    public void SwitchYueKaTag(GameObject vObj)

    {
        if (m_bLoading)

        {
            return;
        }
        // The active page's name is only validated through GetTabType. The tab that gets shown is
        // always YueKaTag.
        string TabTagName = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(TabTagName) == EVIPPanelTag.NULL)
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");

            return;
        }
        SetActiveContentTab(EVIPPanelTag.YueKaTag);
    }

    public void SwitchVIPInvestTag(GameObject vObj)
    {
        if (m_bLoading)
        {
            return;
        }
        // Opening the tab while its marker is lit records GameManager.FirstVipInvestRedPoint and
        // hides the marker.
        if (m_VipInvestRedPoint.activeSelf)
        {
            GameManager.FirstVipInvestRedPoint = true;
            m_VipInvestRedPoint.SetActive(false);
        }
        // A player who already owns a VIP investment has the marker recomputed from
        // CheckVipInvcestRedPoint, so it may light again.
        if (GameManager.gameManager.PlayerDataPool.VIPInvestData.IsHaveVIPInvest())
        {            
			bool bIsOpen = GameManager.gameManager.UpAndRedPointManager.CheckVipInvcestRedPoint();
			m_VipInvestRedPoint.SetActive(bIsOpen);
        }
        string TabTagName = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(TabTagName) == EVIPPanelTag.NULL)
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");

            return;
        }
        SetActiveContentTab(EVIPPanelTag.VIPInvestTag);
    }

    /// <summary>

    /// 元宝投资

    /// </summary>

    /// <param name="vObj"></param>

    public void SwitchYuanBaoInvestTag(GameObject vObj = null)
    {

        // The default argument lets event callers and code call this without a clicked object.
        if (m_bLoading)

        {
            return;
        }

        // Active Tab Content

        if (RightTabAttributePage != null)
        {
            // The validation is skipped when RightTabAttributePage is null, and the tab is still
            // shown.
            string TabTagName = RightTabAttributePage.curActivePage.gameObject.name;

            if (GetTabType(TabTagName) == EVIPPanelTag.NULL)
            {
                Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");

                return;
            }
        }
        SetActiveContentTab(EVIPPanelTag.YuanBaoInvestTag);

    }
    public void SwitchRMBGiftTag(GameObject vObj)
    {
        // Like the other switch methods, this one validates the active page name and then shows
        // the RMB gift panel.
        if (m_bLoading)
        {
            return;
        }
        if (RightTabAttributePage != null)
        {
            string TabTagName = RightTabAttributePage.curActivePage.gameObject.name;
            if (GetTabType(TabTagName) == EVIPPanelTag.NULL)
            {
                Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");
                return;
            }
        }
        SetActiveContentTab(EVIPPanelTag.RMBGiftTag);
    }

    /// <summary>

    /// 元宝投资+

    /// </summary>

    /// <param name="vObj"></param>

    public void SwitchYuanBaoInvestPlusTag(GameObject vObj)

    {

        // The UI_TouChuang_Open3 event also reaches this method, with a GameObject argument that
        // is not read.
        if (m_bLoading)

        {
            return;
        }

        // Active Tab Content

        if (RightTabAttributePage != null)

        {

            string TabTagName = RightTabAttributePage.curActivePage.gameObject.name;

            if (GetTabType(TabTagName) == EVIPPanelTag.NULL)
            {
                Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");

                return;
            }
        }

        SetActiveContentTab(EVIPPanelTag.YuanBaoInvestPlusTag);

    }

    /// <summary>
    /// 切换充值
    /// </summary>
    /// <param name="vObj"></param>
    public void SwitchRechargeTag(GameObject vObj)
    {
        // Recharge is the default destination for SwitchTag and for the UI_TouChuang_Open event.
        if (m_bLoading)
        {
            return;
        }

        if (RightTabAttributePage != null)
        {
            string TabTagName = RightTabAttributePage.curActivePage.gameObject.name;
            if (GetTabType(TabTagName) == EVIPPanelTag.NULL)
            {
                Debug.LogError("VipMainPanel : SwitchRechargeTag () is error TabType .");
                return;
            }
        }
        SetActiveContentTab(EVIPPanelTag.Recharge);
    }

    /// <summary>
    /// 切换技充值返利
    /// </summary>
    /// <param name="vObj"></param>
    public void SwitchRechargeGiftTag(GameObject vObj)
    {
        // Called by the button wired in Awake and by code 5 in SwitchTag.
        if (m_bLoading)
        {
            return;
        }

        if (RightTabAttributePage != null)
        {
            string TabTagName = RightTabAttributePage.curActivePage.gameObject.name;
            if (GetTabType(TabTagName) == EVIPPanelTag.NULL)
            {
                Debug.LogError("VipMainPanel : SwitchRechargeGiftTag () is Error TabType .");
                return;
            }
        }
        SetActiveContentTab(EVIPPanelTag.RechargeGiftTag);
    }

    /// <summary>
    /// 切换Vip详情
    /// </summary>
    /// <param name="vObj"></param>
    public void SwitchVIPPanel(GameObject vObj)
    {
        // Called by the VipTag button and by code 6 in SwitchTag.
        if (m_bLoading)

        {
            return;
        }

        if (RightTabAttributePage != null)
        {

            string TabTagName = RightTabAttributePage.curActivePage.gameObject.name;

            if (GetTabType(TabTagName) == EVIPPanelTag.NULL)
            {
                Debug.LogError("VIPMainPanel: SwitchVIPPanel() is Error TabType");

                return;
            }
        }
        SetActiveContentTab(EVIPPanelTag.VipTag);
    }

    /// <summary>
    /// Maps a tab object's name to the enum. Names without a case, including YuanBaoInvestPlusTag,
    /// map to YueKaTag.
    /// </summary>
    private EVIPPanelTag GetTabType(string tab_Name)
    {

        switch (tab_Name)
        {

            case "YueKaTag":

                return EVIPPanelTag.YueKaTag;

            case "VIPInvestTag":

                return EVIPPanelTag.VIPInvestTag;

            case "Recharge":

                return EVIPPanelTag.Recharge;

            case "YuanBaoInvestTag":

                return EVIPPanelTag.YuanBaoInvestTag;

            case "RechargeGiftTag":
                return EVIPPanelTag.RechargeGiftTag;
            case "VipTag":

                return EVIPPanelTag.VipTag;
            case "RMBGiftTag":
                return EVIPPanelTag.RMBGiftTag;

            default:

                return EVIPPanelTag.YueKaTag;

        }

    }

    /// <summary>
    /// 处理红点提示
    /// </summary>
    private void CheckRedPoint()
    {
        // Check VipInvest
        bool IsVipInvestOpen = GameManager.gameManager.UpAndRedPointManager.CheckVipInvcestRedPoint();
        // Each marker is null-checked. Unity's overloaded equality also reports a destroyed object
        // as null.
        if (m_VipInvestRedPoint != null)
        {
            m_VipInvestRedPoint.SetActive(IsVipInvestOpen);
        }

        // Check YueKa
        bool IsYueKaOpen = GameManager.gameManager.UpAndRedPointManager.CheckYueKaRedPoint();
        if (m_YueKaRedPoint != null)
        {
            // The month-card, VIP-invest and recharge-gift markers come straight from the
            // red-point manager, while the invest markers go through YuanBaoInvestRedPoint.
            m_YueKaRedPoint.SetActive(IsYueKaOpen);
        }

        // Check YuanBaoInvest
        YuanBaoInvestRedPoint();

        // Check RechargeGift
        bool IsRechargeGiftOpen = GameManager.gameManager.UpAndRedPointManager.CheckRechargeGiftRedPoint();
        // CheckRedPoint does not touch the recharge and RMB gift markers. Their own events and
        // Start drive them.
        if (m_RechargeGiftRedPoint != null)
        {
            m_RechargeGiftRedPoint.SetActive(IsRechargeGiftOpen);
        }
    }

    /// <summary>
    /// 首充开启
    /// </summary>
    /// <returns></returns>
    public bool IsOpenFirstRecharge()
    {
        //完成一次充值任务
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_RechargeNum) == 0
            || GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.MissionFlagId_InactiveFirstRecharge) == false)
        {
            // Returns false when the recharge count is 0 or the first-recharge flag is unset. Both
            // must hold for true.
            return false;
        }
        return true;
    }
    /// <summary>
    /// 元宝投资红点
    /// </summary>
    /// <returns></returns>
    public void YuanBaoInvestRedPoint()
    {
        int YbType = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_YBInvestType);
        // Lit when the manager reports a reward, or when the tab has never been opened, the
        // feature is open in query mode and the first recharge is done. The || short-circuits, so
        // the open checks run only when the manager says no.
        bool IsYbInvestOpen = GameManager.gameManager.UpAndRedPointManager.CheckYuanBaoInvestRedPoint() || (GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZi == false && IsYuanBaoInvestOpen(true) && IsOpenFirstRecharge());
        if (m_YuanBaoInvestRedPoint != null)
        {
            m_YuanBaoInvestRedPoint.SetActive(IsYbInvestOpen);
        }
        // Check YuanBaoInvestPlus
        bool IsYbInvestPlusOpen = GameManager.gameManager.UpAndRedPointManager.CheckYuanBaoPlusInvestRedPoint() || (GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZiPlus == false && IsYuanBaoInvestPlusOpen(true));
        if (m_YuanBaoInvestPlusRedPoint != null)
        {
            m_YuanBaoInvestPlusRedPoint.SetActive(IsYbInvestPlusOpen);
        }
    }
    #endregion

    public override void Dispose()
    {
        // Runs the disable path with the panel's own name, then drops the global load and unload
        // subscriptions made in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_LOAD_PANEL_COMPLETE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_UNLOAD_PANEL_COMPLETE, HandleOnDisable);
    }
}
