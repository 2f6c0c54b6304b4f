/*
 * Treasure-hunt window hosting five content panels (shop, item hunt, warehouse, runes hunt and
 * ChaoFanXunBao) with one visible at a time. Awake wires the tab buttons, attaches each panel's
 * component, sets up red points and calls Start to choose the first tab. SetActiveContentTab is
 * the single switching path: it hides every panel, shows the chosen one and sends that panel's
 * open request. All tab switching is blocked while m_bLoading is set. Red points come from player
 * data and mission data, and the mission-init event refreshes them only while the window is
 * enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games;
using Games.GlobeDefine;

/// <summary>
/// 寻宝面板
/// </summary>
public class TreasureUI : ComponentBase
{
    #region Inspector

    /// <summary>
    /// TabBttons
    /// </summary>
    public UIAttributePage RightTabAttributePage;

    /// <summary>
    /// TabBtns
    /// </summary>
    public GameObject RightTabBtns;

    /// <summary>
    /// PanelContainer
    /// </summary>
    public GameObject m_panelContainer;

    /// <summary>
    /// ItemTreasureWarehouse
    /// </summary>
    public GameObject m_ItemTreasureWarehouse;

    /// <summary>
    /// ItemTreasurePanel
    /// </summary>
    public GameObject m_ItemTreasure;

    /// <summary>
    /// TreasureShop
    /// </summary>
    public GameObject m_TreasureShop;

    /// <summary>
    /// RunesTreasurePanel
    /// </summary>
    public GameObject m_RunesTreasure;

    /// <summary>
    /// RedPoint
    /// </summary>
    public GameObject m_RedPoint;
   
    /// <summary>
    /// RunesTreasureTag
    /// </summary>
    public UIAttributePage m_RunesTreasureTag;

    /// <summary>
    /// WarehouseTag
    /// </summary>
    public GameObject m_WarehouseTag;

    /// <summary>
    /// ShopTag
    /// </summary>
    public GameObject m_ShopTag;

    /// <summary>
    /// WarehouseRedPoint
    /// </summary>
    public GameObject m_WarehouseRedPoint;

    /// <summary>
    /// Panel
    /// </summary>
    public GameObject m_Panel;

    /// <summary>
    /// ChaoFanXunBaoTag
    /// </summary>
    public GameObject m_ChaoFanXunBaoTag;

    /// <summary>
    /// ChaoFanXunBaoPanel
    /// </summary>
    public GameObject m_ChaoFanXunBaoPanel;

    /// <summary>
    /// ChoaFanRedPoint
    /// </summary>
    public GameObject m_ChoaFanRedPoint;
    #endregion

    /// <summary>
    /// 当前TAB
    /// </summary>
    private GameDefine_Globe.TreasureUITag m_currentTabIndex;

    /// <summary>
    /// 当前TAB对象
    /// </summary>
    private GameObject m_CurTabObj;

    /// <summary>
    /// 资源加载中
    /// </summary>
    private bool m_bLoading;

    #region 公共方法
    /// <summary>
    /// List indexes 0 to 15 are fixed by the prefab's attribute list and must match the field order
    /// below.
    /// </summary>
    public override void Awake()
    {
        List<GameObject> listObj = GetAttrList().m_lstGameObj;
        RightTabAttributePage = listObj[0].GetComponent<UIAttributePage>();
        RightTabBtns = listObj[1];
        m_panelContainer = listObj[2];
        m_ItemTreasureWarehouse = listObj[3];
        m_ItemTreasure = listObj[4];
        m_TreasureShop = listObj[5];
        m_RunesTreasure = listObj[6];
        m_RedPoint = listObj[7];
        m_RunesTreasureTag = listObj[8].GetComponent<UIAttributePage>();
        m_WarehouseTag = listObj[9];
        m_ShopTag = listObj[10];
        m_WarehouseRedPoint = listObj[11];
        m_Panel = listObj[12];
        m_ChaoFanXunBaoTag = listObj[13];
        m_ChaoFanXunBaoPanel = listObj[14];
        m_ChoaFanRedPoint = listObj[15];

        // Each tab's clickable child is named "InactiveBtn", so prefab children must keep that
        // name or Find returns null.
        UIEventListener.Get(m_Panel.transform.Find("CloseButton").gameObject).onClick = OnClickClose;
        UIEventListener.Get(m_ShopTag.transform.Find("InactiveBtn").gameObject).onClick = SwitchShopTag;
        UIEventListener.Get(m_WarehouseTag.transform.Find("InactiveBtn").gameObject).onClick = SwitchWarehouse;
        UIEventListener.Get(m_RunesTreasureTag.transform.Find("InactiveBtn").gameObject).onClick = SwitchRunesTreasure;
        UIEventListener.Get(RightTabAttributePage.transform.Find("InactiveBtn").gameObject).onClick = SwitchTreasureItem;
        UIEventListener.Get(m_ChaoFanXunBaoTag.transform.Find("InactiveBtn").gameObject).onClick = SwitchChaoFanXunBao;
         
        // Panel components are added up front so each panel's logic exists before its tab is first
        // shown.
        CheckAndAddComp<ItemTreasureWarehousePanel>(m_ItemTreasureWarehouse, true);
        CheckAndAddComp<ItemTreasurePanel>(m_ItemTreasure, true);
        CheckAndAddComp<RunesTreasurePanel>(m_RunesTreasure, true);
        CheckAndAddComp<TreasureShopPanel>(m_TreasureShop, true);
        CheckAndAddComp<ChaoFanXunBao>(m_ChaoFanXunBaoPanel, true);
        // Runs before Start, so the ChaoFanXunBao red point is set even if its tab is hidden
        // later.
        UpdateChaoFanRedPoint();
        HandleOnEnable(rootObj.name);
        Start();
        
        CEventManager.Instance.RegisterEvent<string>(EEventType.DispatchOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.DispatchOnDisable, HandleOnDisable);
    }

    private void Start()
    {
        // Runes tag stays hidden until the guide mission value reaches 101, matching the red-point
        // rule in UpdateRedPoint.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EGuideID) < 101) //卢恩寻宝暂时显示 
        {
            m_RunesTreasureTag.gameObject.SetActive(false);
        }
        // ChaoFanXunBao tag is hidden when ChangeJobId's last digit is below 4 or bit 202 of
        // FunctionOpen is clear.
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < 4 
            || !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 202) )
        {
            m_ChaoFanXunBaoTag.gameObject.SetActive(false);
        }
        // Last digit of the cached UI info picks the starting tab; a cached 23 gives 3, which is
        // cast straight to a tab enum.
        int value = UIManager.GetCacheUIInfo() % 10;
        if (value >= 0)
        {
            SwitchTab((GameDefine_Globe.TreasureUITag)value);
        }
        else if (m_currentTabIndex == GameDefine_Globe.TreasureUITag.None && !m_bLoading)
        {
            SetActiveContentTab(GameDefine_Globe.TreasureUITag.TreasureTag);
        }
        // Relays out the tag grid after tags were hidden.
        m_RunesTreasureTag.transform.parent.GetComponent<UIGrid>().Reposition();
    }

    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Red points are refreshed when mission data finishes initializing, because both rules
        // read mission values.
        CEventManager.Instance.RegisterEvent(EEventType.MissionInitComplete, UpdateRedPoint);
        UpdateRedPoint();
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.MissionInitComplete, UpdateRedPoint);
    }

    /// <summary>
    /// 更新红点
    /// </summary>
    public void UpdateRedPoint()
    {
        // Runes red point needs both the free-hunt time to have passed and the guide value to be
        // at least 101.
        if (GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime <= ServerTimeHelper.CurServerTime 
            && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EGuideID)>=101)
        {
            m_RedPoint.SetActive(true);
        }
        else
        {
            m_RedPoint.SetActive(false);
        }

        // Any stored warehouse entry lights the warehouse red point.
        if (GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.m_WarehouseList.GetList().Count >= 1)
        {
            m_WarehouseRedPoint.SetActive(true);
        }
        else
        {
            m_WarehouseRedPoint.SetActive(false);
        }
    }
    #endregion


    #region 内容TAB

    private void CloseAllPanel()
    {
        m_TreasureShop.SetActive(false);
        m_RunesTreasure.SetActive(false);

        m_ItemTreasure.SetActive(false);
        m_ItemTreasureWarehouse.SetActive(false);
        m_ChaoFanXunBaoPanel.SetActive(false);
        // Leaving any tab resets the stage to -1; only opening ChaoFanXunBao sets it back to 1.
        GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoStage = -1;
    }

    private void SetActiveContentTab(GameDefine_Globe.TreasureUITag tabIndex)
    {
        // Hiding everything first guarantees at most one content panel is active.
        CloseAllPanel();
        switch (tabIndex)
        {
            case GameDefine_Globe.TreasureUITag.ShopTag:
                m_TreasureShop.SetActive(true);
                break;
            case GameDefine_Globe.TreasureUITag.TreasureTag:
                m_ItemTreasure.SetActive(true);
                break;
            case GameDefine_Globe.TreasureUITag.WarehouseTag:
                m_ItemTreasureWarehouse.SetActive(true);
                break;
            case GameDefine_Globe.TreasureUITag.RunesTreasure:
                m_RunesTreasure.SetActive(true);
                break;
            case GameDefine_Globe.TreasureUITag.ChaoFanXunBao:
                m_ChaoFanXunBaoPanel.SetActive(true);
                break;
        }

        // Each tab asks the server for its data on every switch, even when that tab was already
        // showing.
        switch (tabIndex) //请求数据
        {
            case GameDefine_Globe.TreasureUITag.ShopTag://商城
                {
                    NetworkSystem.Instance.SendMessage(new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureShopPanel_Ask());
                    break;
                }
            case GameDefine_Globe.TreasureUITag.TreasureTag://普通寻宝
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureItemPanel_Ask packt = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureItemPanel_Ask();
                    // Item hunt and runes hunt share one request type and differ only by Type: 1
                    // for item hunt, 2 for runes hunt.
                    packt.Type = 1;
                    NetworkSystem.Instance.SendMessage(packt);
                    break;
                }
            case GameDefine_Globe.TreasureUITag.WarehouseTag://仓库
                {
                    NetworkSystem.Instance.SendMessage(new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureWarehouse_Ask());
                    break;
                }
            case GameDefine_Globe.TreasureUITag.RunesTreasure://卢恩寻宝
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureItemPanel_Ask packsa = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureItemPanel_Ask();
                    packsa.Type = 2;
                    NetworkSystem.Instance.SendMessage(packsa);
                    break;
                }
            case GameDefine_Globe.TreasureUITag.ChaoFanXunBao:
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenChaoFanXunBao_Ask pack = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenChaoFanXunBao_Ask();
                    pack.PageId = 1;
                    NetworkSystem.Instance.SendMessage(pack);
                    // Storing the id of the currently open entry makes UpdateChaoFanRedPoint keep
                    // the red point off until another entry opens.
                    var data = GetRealChaoFanXunBaoTab();
                    if (data != null)
                    {
                        GameManager.gameManager.MissionManager.Missions.SetMissionDataById(EMissionDataId.ECurIndicateChaoFanXunBaoID, data.Id);
                    }
                    m_ChoaFanRedPoint.SetActive(false);
                    GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoStage = 1;
                    break;
                }
        }
    }

    #endregion

    #region 切换内容TAB

    /// <summary>
    /// 切换内容TAB
    /// </summary>
    /// <param name="type">TAB枚举</param>
    private void SwitchTab(GameDefine_Globe.TreasureUITag type)
    {
        // SwitchTab does nothing while loading, including when Start calls it.
        if (m_bLoading) // 资源加载期间 
        {
            return;
        }
        SetActiveContentTab(type);
        // Tab buttons are found by the enum's name, so button objects must be named exactly after
        // TreasureUITag values.
        GameObject go = RightTabBtns.transform.Find(type.ToString()).gameObject;
        if (go != null)
        {
            ProUIButton btn = go.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (btn != null && btn.onClickObj != null)
            {
                // Invokes the button's own click callback so the tab buttons show the selected
                // tab, not just the content panel.
                btn.onClickObj(btn);
            }
        }
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnClickClose(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        UIManager.CloseUI(250);
    }

    /// <summary>
    /// 切换商场
    /// </summary>
    public void SwitchShopTag(GameObject vObj)
    {
        if (m_bLoading)
        {
            return;
        }

        // Each handler reads the name of the page currently active in RightTabAttributePage before
        // switching.
        string curActiveTabObjName = RightTabAttributePage.curActivePage.gameObject.name;
        // 切换内部TAB选项
        if (GetTabType(curActiveTabObjName) == GameDefine_Globe.TreasureUITag.None)
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");
            return;
        }
        // Opens the shop no matter which name was read, once the name check passes.
        SetActiveContentTab(GameDefine_Globe.TreasureUITag.ShopTag);
    }

    /// <summary>
    /// 切换物品条目寻宝
    /// </summary>
    public void SwitchTreasureItem(GameObject vObj)
    {
        if (m_bLoading)
        {
            return;
        }

        string curActiveTabObjName = RightTabAttributePage.curActivePage.gameObject.name;
        // 切换内部TAB选项
        if (GetTabType(curActiveTabObjName) == GameDefine_Globe.TreasureUITag.None)
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");
            return;
        }
        SetActiveContentTab(GameDefine_Globe.TreasureUITag.TreasureTag);
    }

    /// <summary>
    /// 切换炒饭寻宝
    /// </summary>
    public void SwitchChaoFanXunBao(GameObject vObj)
    {
        if (m_bLoading)
        {
            return;
        }

        string curActiveTabObjName = RightTabAttributePage.curActivePage.gameObject.name;
        // 切换内部TAB选项
        if (GetTabType(curActiveTabObjName) == GameDefine_Globe.TreasureUITag.None)
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");
            return;
        }
        SetActiveContentTab(GameDefine_Globe.TreasureUITag.ChaoFanXunBao);
    }

    /// <summary>
    /// 切换仓库
    /// </summary>
    public void SwitchWarehouse(GameObject vObj)
    {
        if (m_bLoading)
        {
            return;
        }

        string curActiveTabObjName = RightTabAttributePage.curActivePage.gameObject.name;
        // 切换内部TAB选项
        if (GetTabType(curActiveTabObjName) == GameDefine_Globe.TreasureUITag.None)
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");
            return;
        }
        SetActiveContentTab(GameDefine_Globe.TreasureUITag.WarehouseTag);
    }

    /// <summary>
    /// 切换卢恩寻宝
    /// </summary>
    public void SwitchRunesTreasure(GameObject vObj)
    {
        if (m_bLoading)
        {
            return;
        }

        string curActiveTabObjName = RightTabAttributePage.curActivePage.gameObject.name;
        // 切换内部TAB选项
        if (GetTabType(curActiveTabObjName) == GameDefine_Globe.TreasureUITag.None)
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");
            return;
        }
        SetActiveContentTab(GameDefine_Globe.TreasureUITag.RunesTreasure);
    }
    #endregion

    #region 功能接口
    /// <summary>
    /// 得到TAB的类型
    /// </summary>
    private GameDefine_Globe.TreasureUITag GetTabType(string tab_Name)
    {
        // Unknown names fall back to TreasureTag rather than None.
        switch (tab_Name)
        {
            case "ShopTag":
                return GameDefine_Globe.TreasureUITag.ShopTag;
            case "TreasureTag":
                return GameDefine_Globe.TreasureUITag.TreasureTag;
            case "WarehouseTag":
                return GameDefine_Globe.TreasureUITag.WarehouseTag;
            case "RunesTreasure":
                return GameDefine_Globe.TreasureUITag.RunesTreasure;
            case "ChaoFanXunBao":
                return GameDefine_Globe.TreasureUITag.ChaoFanXunBao;
            default:
                return GameDefine_Globe.TreasureUITag.TreasureTag;
        }
    }

    private Tab_ChaoFanXunBao GetRealChaoFanXunBaoTab()
    {
        // Keeps the last entry in enumeration order that has PageId 1 and has started; returns
        // null when none qualifies.
        var pairs = DataInstance<Tab_ChaoFanXunBao>.Instance.GetData().GetEnumerator();
        Tab_ChaoFanXunBao ret = null;
        while (pairs.MoveNext())
        {
            var tab = pairs.Current.Value;
            if ( tab != null && tab.PageId == 1 &&
                IsChaoFanXunBaoTabByTime(tab.StartTime, tab.EndTime) )
            {
                ret = tab;
            }
        }
        return ret;
    }

    /// <summary>
    /// 判断是否为当前开启的炒饭寻宝
    /// </summary>
    /// <param name="nStartTime"></param>
    /// <param name="nEndTime"></param>
    /// <returns></returns>
    private bool IsChaoFanXunBaoTabByTime(int nStartTime, int nEndTime)
    {
        bool IsOpen = true;
        // Server time times 10000 is used as DateTime ticks, which are 100-nanosecond units.
        DateTime dt = new DateTime( ServerTimeHelper.CurServerTime * 10000);
        // The int is read as decimal digits YYYYMMDDHH: year is value / 1000000, then month, day
        // and hour are two digits each; minutes and seconds are 0.
        DateTime dtStart = new DateTime(
            nStartTime / 1000000, nStartTime / 10000 % 100, 
            nStartTime / 100 % 100, nStartTime % 100, 0, 0);
        DateTime dtEnd = new DateTime(
            nEndTime / 1000000, nEndTime / 10000 % 100,
            nEndTime / 100 % 100, nEndTime  % 100, 0, 0);

        // Open means the server time is not before the start hour; only dtStart enters the result.
        if ( dt < dtStart )
        {
            IsOpen = false;
        }
        return IsOpen;
    }

    /// <summary>
    /// 更新炒饭寻宝红点
    /// </summary>
    private void UpdateChaoFanRedPoint()
    {
        var showData = GetRealChaoFanXunBaoTab();
        if ( showData == null )
        {
            m_ChoaFanRedPoint.SetActive(false);
            return;
        }
        // Already-seen entry: the id matches the value stored when the tab was last opened, so no
        // red point.
        if ( showData.Id == GameManager.gameManager.MissionManager.Missions.GetMissionDataById( EMissionDataId.ECurIndicateChaoFanXunBaoID) )
        {
            m_ChoaFanRedPoint.SetActive(false);
            return;
        }
        m_ChoaFanRedPoint.SetActive(true);
    }
    #endregion

    public override void Dispose()
    {
        // Mirrors Awake: removes the mission-init listener, then the enable/disable dispatch
        // handlers.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DispatchOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DispatchOnDisable, HandleOnDisable);
    }
}
