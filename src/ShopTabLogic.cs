/*
 * Drives the shop window's tab bar. It picks which content panel is visible, marks the chosen tab
 * header, and broadcasts the choice on ET_ShopChoosedTab. Awake reads its objects from the
 * attribute list by fixed index and may send an open-shop request to the server. It then registers
 * listeners and calls Start, which restores the last tab from a cached UI value encoded as tab *
 * 1000 + sub-index. Tab changes come either from header clicks or from link events (SwitchTab,
 * SwitchShopOpenTab). Link events set ExTab first; the Switch methods read it to turn off the
 * refresh flag and to invoke the tab button's own click action. Shop event listeners stay attached
 * only while the root object is enabled.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using UnityEngine;
using Shark;

/// <summary>
/// 说明：商店主页面
/// </summary>

public class ShopTabLogic : ComponentBase
{
    public UIAttributePage RightTabAttributePage;

    /// <summary>
    /// True while a tab change triggered by a link event is in progress. SetActiveContentTab sends
    /// needRefresh as !ExTab, and the Switch methods clear it after a successful switch.
    /// </summary>
    private bool ExTab;

    public GameObject ChengTab;
    public GameObject JiFenTab;
    public GameObject ShangHuiTab;
    public GameObject CeshiTab;
    public GameObject ShopPanel;

    private Tab_CommonItem commonItem;

    private int[] m_panelArr = new int[4];
    private const int MAX_TAB_COUNT = 4;

    /// <summary>
    /// Static, so the value is shared by every ShopTabLogic instance rather than held per window.
    /// </summary>
    public static GameDefine_Globe.ShopPanelTabType m_currentTabIndex;
    private GameDefine_Globe.EPanelsCallType m_callType = GameDefine_Globe.EPanelsCallType.NONE;

    public GameObject m_GoldItem = null;
    public GameObject m_ParentForGoldItem = null;
    public GameObject m_panelContainer = null;
    public GameObject m_ShopChengPanel;
    public GameObject m_ShopJifenPanel;

    private GameObject m_CurTabObj;


    public GameObject m_CloseBtn;

    public override void Awake()
    {
        //获取属性列表
        List<GameObject> m_GoList = GetAttrList().m_lstGameObj;
        // The attribute list must hold at least twelve objects in exactly this order: tab page,
        // four tab headers, shop panel, gold item and its parent, container, the two content
        // panels, then the close button. A shorter list throws here.
        RightTabAttributePage = m_GoList[0].GetComponent<UIAttributePage>();

        ChengTab = m_GoList[1];
        JiFenTab = m_GoList[2];
        ShangHuiTab = m_GoList[3];
        CeshiTab = m_GoList[4];


        ShopPanel = m_GoList[5];
        m_GoldItem = m_GoList[6];
        m_ParentForGoldItem = m_GoList[7];
        m_panelContainer = m_GoList[8];
        m_ShopChengPanel = m_GoList[9];
        m_ShopJifenPanel = m_GoList[10];
        m_CloseBtn = m_GoList[11];

        // Only the Cheng, ShangHui and CeShi headers get click handlers here. Each handler is
        // hooked on the InactiveBtn child, which SetActiveContentTab hides for the current tab, so
        // only inactive tabs can be clicked.
        UIEventListener.Get(ChengTab.transform.Find("InactiveBtn").gameObject).onClick = ShopChengTabClick;
        UIEventListener.Get(ShangHuiTab.transform.Find("InactiveBtn").gameObject).onClick = ShopHuiTabClick;
        UIEventListener.Get(CeshiTab.transform.Find("InactiveBtn").gameObject).onClick = ShopCeShiTabClick;

        UIEventListener.Get(m_CloseBtn).onClick = this.OnClickCloseBtn;

        // Both content panels get their panel components before any tab logic calls
        // SetRootObjActive on them.
        CheckAndAddComp<ShopJiFenPanel>(m_ShopJifenPanel);
        CheckAndAddComp<ShopChengPanel>(m_ShopChengPanel);

        m_panelArr = new int[MAX_TAB_COUNT];


        // The open-shop request goes to the server only when the stored exchange-shop refresh time
        // differs from the current weekly refresh value that TimeCheck returns.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_ExchangeShopLastRefreshTime) != TimeCheck.CheckRefreshTime(0, ERefreshType.ERT_Weekly))
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShopPanel sendData = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShopPanel();
            Shark.NetworkSystem.Instance.SendMessage(sendData);
        }

        // The enable handler is called by hand here because the ET_UI_ON_ENABLE listener is
        // registered only further down, after this point.
        HandleOnEnable(rootObj.name);
        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_ON_DISABLE, HandleOnDisable);
    }
    void Start()
    {
        // The cached value packs tab * 1000 + sub-index, so integer division recovers the tab. For
        // example, 3005 / 1000 = 3 opens the CeShi tab, while any value from -999 to 999 gives 0
        // and opens the Cheng tab. Other quotients, such as 2, fall to the else branch.
        if (UIManager.GetCacheUIInfo() / 1000 == 0)
        {
            ShopChengTabClick(null);
        }
        else if (UIManager.GetCacheUIInfo() / 1000 == 1)
        {
            ShopHuiTabClick(null);
        }
        else if (UIManager.GetCacheUIInfo() / 1000 == 3)
        {
            ShopCeShiTabClick(null);
        }
        else
        {
            // This branch sets the Cheng content directly, skipping both the click sound and the
            // active-page name check that ShopChengTabClick performs.
            SetActiveContentTab(GameDefine_Globe.ShopPanelTabType.ChengTab);
        }
        // ExTab is left cleared, so the next header click asks the panels for a refresh.
        ExTab = false;

        // A copy of the gold-item template is attached under its parent. The first UIMoneyOpt
        // found beneath that parent is then set up with gold, YINGSHOUYU and diamond, with the
        // fourth slot left as Null.
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MT_GOLD, MONEYTYPE.MT_YINGSHOUYU,
            MONEYTYPE.MT_DIAMOND, MONEYTYPE.Null);
    }

    void Update()
    {
    }

    public void OnClickCloseBtn(GameObject m_go)
    {
        CloseBtnOnClick();
    }

    /// <summary>
    /// Plays the close sound, then asks UIManager to close the common shop UI with
    /// AddSopThreePanelEvent as its callback. Each listed window that is currently open is moved
    /// back to local position zero. While the shop is enabled, this method is also reached through
    /// ET_NewShopCloseAllUI.
    /// </summary>
    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        UIManager.CloseUI(UIInfo.NewShop_CommonUI, true, false, AddSopThreePanelEvent);

        if (UIManager.GetUIByUIInfo(UIInfo.SaoDangUI) != null)
        {
            UIManager.GetUIByUIInfo(UIInfo.SaoDangUI).transform.localPosition = Vector3.zero;
        }
        if (UIManager.GetUIByUIInfo(UIInfo.ZhuangbeiPanel) != null)
        {
            UIManager.GetUIByUIInfo(UIInfo.ZhuangbeiPanel).transform.localPosition = Vector3.zero;
            // The equipment panel additionally fires ET_CloseZhuangbeiUpgradeUI after being
            // repositioned.
            CEventManager.Instance.FireEvent(EEventType.ET_CloseZhuangbeiUpgradeUI);
        }
        if (UIManager.GetUIByUIInfo(UIInfo.UIZhuangbeiJingLianUp) != null)
        {
            UIManager.GetUIByUIInfo(UIInfo.UIZhuangbeiJingLianUp).transform.localPosition = Vector3.zero;
        }
        if (UIManager.GetUIByUIInfo(UIInfo.PromoteSkillPanel) != null)
        {
            UIManager.GetUIByUIInfo(UIInfo.PromoteSkillPanel).transform.localPosition = Vector3.zero;
        }
        if (UIManager.GetUIByUIInfo(UIInfo.TuJianUI) != null)
        {
            UIManager.GetUIByUIInfo(UIInfo.TuJianUI).transform.localPosition = Vector3.zero;
        }
        if (UIManager.GetUIByUIInfo(UIInfo.RechargePanelUi) != null)
        {
            UIManager.GetUIByUIInfo(UIInfo.RechargePanelUi).transform.localPosition = Vector3.zero;
        }
        if (UIManager.GetUIByUIInfo(UIInfo.PetUpgradeUi) != null)
        {
            UIManager.GetUIByUIInfo(UIInfo.PetUpgradeUi).transform.localPosition = Vector3.zero;
        }

    }

    /// <summary>
    /// Close callback; both arguments are ignored. Only when UIManager reports HaveSopThreeTipPanel
    /// does it call CloseOrOpenTipUI(true) and then fire ET_OpenOrCloseTipUI.
    /// </summary>
    private void AddSopThreePanelEvent(bool mSucc, object[] mPram)
    {
        if (UIManager.Instance().HaveSopThreeTipPanel == true)
        {
            UIManager.Instance().CloseOrOpenTipUI(true);
            CEventManager.Instance.FireEvent(EEventType.ET_OpenOrCloseTipUI);
        }
    }

    /// <summary>
    /// Hides both content panels, both their GameObjects and their components' roots, so the caller
    /// can switch exactly one back on.
    /// </summary>
    private void CloseAllPanel()
    {
        m_ShopChengPanel.SetActive(false);
        m_ShopJifenPanel.SetActive(false);
        CheckAndAddComp<ShopJiFenPanel>(m_ShopJifenPanel).SetRootObjActive(false);
        CheckAndAddComp<ShopChengPanel>(m_ShopChengPanel).SetRootObjActive(false);
    }

    private void SetActiveContentTab(GameDefine_Globe.ShopPanelTabType tabIndex)
    {
        // subInd is carried over only when the cache already refers to this tab. For example, a
        // cache of 1007 with (int)tabIndex equal to 1 gives subInd 7, while any other tab starts
        // at 0.
        int subInd = 0;
        if (UIManager.GetCacheUIInfo() / 1000 == (int)tabIndex)
        {
            subInd = UIManager.GetCacheUIInfo() % 1000;
        }

        CloseAllPanel();

        // For link-driven switches ExTab is still true at this point, so needRefresh is false.
        bool needRefresh = false;
        if (!ExTab)
        {
            needRefresh = true;
        }


        bool isChengZhuangTab = false; //是否是称装页面

        if (tabIndex == GameDefine_Globe.ShopPanelTabType.ChengTab)
        {
            m_ShopChengPanel.SetActive(true);
            CheckAndAddComp<ShopChengPanel>(m_ShopChengPanel).SetRootObjActive(true);
            
            isChengZhuangTab = true;
        }
        else if (tabIndex > GameDefine_Globe.ShopPanelTabType.ChengTab)
        {
            m_ShopJifenPanel.SetActive(true);
            CheckAndAddComp<ShopJiFenPanel>(m_ShopJifenPanel).SetRootObjActive(true);
        }


        //以字符串属性取得要显示Tab的游戏对象
        for (int i = 0; i < RightTabAttributePage.transform.parent.childCount; i++)
        {
            // Each sibling of the tab page is matched through GetTabType by comparing enum names
            // as strings. An unknown name gives -1, whose string "-1" matches no tab. Every
            // sibling needs both InactiveBtn and ActivityBtn children, because Transform.Find
            // returns null and .gameObject would then throw.
            if (GetTabType(RightTabAttributePage.transform.parent.GetChild(i).gameObject.name).ToString() == tabIndex.ToString())
            {
                RightTabAttributePage.transform.parent.GetChild(i).Find("InactiveBtn").gameObject.SetActive(false);
                RightTabAttributePage.transform.parent.GetChild(i).Find("ActivityBtn").gameObject.SetActive(true);
            }
            else
            {
                RightTabAttributePage.transform.parent.GetChild(i).Find("InactiveBtn").gameObject.SetActive(true);
                RightTabAttributePage.transform.parent.GetChild(i).Find("ActivityBtn").gameObject.SetActive(false);
            }

           
        }

        // Listeners receive the tab, the refresh flag, the Cheng flag and the sub-index, in that
        // order. The cache is then rewritten as tab * 1000 + subInd; for example, tab 3 with
        // subInd 5 stores 3005, which Start reads back next time.
        CEventManager.Instance.FireEvent<int,bool,bool,int>(EEventType.ET_ShopChoosedTab, (int)tabIndex, needRefresh, isChengZhuangTab,subInd);
        UIManager.AddCacheUIInfo((int)tabIndex * 1000 + subInd);
        
    }

    /// <summary>
    /// 切换到货币商店
    /// </summary>
    public void SwitchShopHuiTab()
    {

        // The guard checks the name of the currently active page, not the target. If that name has
        // no known tab type, the method logs and returns without switching, and ExTab keeps its
        // value.
        string toBeActived = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(toBeActived) == (GameDefine_Globe.ShopPanelTabType)(-1))
        {
            UnityEngine.Debug.LogError("ShopUI : SwitchShopHuiTab () is error TabType .");
            return;
        }
        // When the switch came from a link, the tab's own button is invoked once; the flag is
        // cleared after the content is set, so that switch skips the refresh and later normal
        // clicks take the usual path.
        if (ExTab)
        {
            ProUIButton UIInactiveBtn = ShangHuiTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            UIInactiveBtn.onClickObj.Invoke(UIInactiveBtn);
        }

        SetActiveContentTab(GameDefine_Globe.ShopPanelTabType.HuiTab);
        ExTab = false;
    }

    /// <summary>
    /// 商会商店页签按钮点击处理函数
    /// </summary>
    /// <param name="m_Go"></param>
    public void ShopHuiTabClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        SwitchShopHuiTab();
    }

   
    /// <summary>
    /// 切换到百服商店
    /// </summary>
    public void SwitchShopCeShiTab()
    {
        string toBeActived = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(toBeActived) == (GameDefine_Globe.ShopPanelTabType)(-1))
        {
            UnityEngine.Debug.LogError("ShopUI : SwitchShopBaiTab () is error TabType .");
            return;
        }
        if (ExTab)
        {
            ProUIButton UIInactiveBtn = CeshiTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            UIInactiveBtn.onClickObj.Invoke(UIInactiveBtn);
        }

        SetActiveContentTab(GameDefine_Globe.ShopPanelTabType.CeShiTab);
        ExTab = false;
    }

    /// <summary>
    /// 百服商店页签按钮点击处理函数
    /// </summary>
    /// <param name="m_Go"></param>
    public void ShopCeShiTabClick(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        SwitchShopCeShiTab();
    }

    /// <summary>
    /// 切换到城事商店
    /// </summary>
    public void SwitchShopChengTab()
    {

        string toBeActived = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(toBeActived) == (GameDefine_Globe.ShopPanelTabType)(-1))
        {
            UnityEngine.Debug.LogError("ShopUI : SwitchShopChengTab () is error TabType .");
            return;
        }

        // Unlike the Hui and CeShi switches, the content is set before the tab button's click
        // action is invoked. ExTab is still true during SetActiveContentTab in both orders.
        SetActiveContentTab(GameDefine_Globe.ShopPanelTabType.ChengTab);
        if (ExTab)
        {
            ProUIButton UIInactiveBtn = ChengTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            UIInactiveBtn.onClickObj.Invoke(UIInactiveBtn);
            ExTab = false;
        }
    }

    /// <summary>
    /// 城事商店页签按钮点击处理函数
    /// </summary>
    /// <param name="m_go"></param>
    public void ShopChengTabClick(GameObject m_go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        SwitchShopChengTab();
    }

    /// <summary>
    /// 切换到积分商店
    /// </summary>
    public void SwitchShopJiTab()
    {
        string toBeActived = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(toBeActived) == (GameDefine_Globe.ShopPanelTabType)(-1))
        {
            UnityEngine.Debug.LogError("ShopUI : SwitchShopJiTab () is error TabType .");
            return;
        }

        SetActiveContentTab(GameDefine_Globe.ShopPanelTabType.JIFENTab);
        if (ExTab)
        {
            ProUIButton UIInactiveBtn = JiFenTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            UIInactiveBtn.onClickObj.Invoke(UIInactiveBtn);
            ExTab = false;
        }
    }

    private void SwitchTab(int itemId)
    {
        // itemId packs a common-item id and a path slot: 12345 gives item 1234 and slot 5. The
        // slot must be a valid index into GetPathInfoIDList.
        commonItem = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId / 10);
        int tabId = 0;
        int shopId = 0;
        if (commonItem != null)
        {
            Tab_GetPathInfo pathinfo = Shark.DataInstance<Tab_GetPathInfo>.Instance.GetDataById(commonItem.GetPathID);
            if (pathinfo != null)
            {
                shopId = pathinfo.GetPathInfoIDList[itemId % 10];
            }
            // If no path info exists, shopId stays 0 and this lookup runs with 0.
            Tab_GetPathBase getpath = Shark.DataInstance<Tab_GetPathBase>.Instance.GetDataById(shopId);
            if (getpath != null)
            {
                // The fourth ParamList entry picks the tab: 1 is Cheng, 2 is Hui and 4 is CeShi.
                // Any other value, including 0 when a lookup failed, only logs.
                tabId = getpath.ParamList[3];
            }
            // ExTab is set whenever the common item exists, even if a later lookup fails. When no
            // Switch method runs, nothing clears it here.
            ExTab = true;
        }
        else
        {
            // An unknown common item stops here, so ET_CallShopWithCommonID is not fired.
            return;
        }
        switch (tabId)
        {
            case 1:
                SwitchShopChengTab();
                break;
            case 2:
                SwitchShopHuiTab();
                break;
            case 4:
                SwitchShopCeShiTab();
                break;
            default:
                UnityEngine.Debug.Log("error");
                break;
        }
        // Fired after the switch with the original packed itemId, even when tabId matched no case.
        CEventManager.Instance.FireEvent<int>(EEventType.ET_CallShopWithCommonID, itemId);
    }

    /// <summary>
    /// Uses the same tab mapping as SwitchTab, but the tab id arrives directly. ExTab is set before
    /// the switch so that link-driven switches send no refresh. ShopBaseId is only passed on
    /// through ET_CallShopWithShopIndex.
    /// </summary>
    private void SwitchShopOpenTab(int shopTypeId, int ShopBaseId)
    {
        int tabId = shopTypeId;
        ExTab = true;
        switch (tabId)
        {
            case 1:
                SwitchShopChengTab();
                break;
            case 2:
                SwitchShopHuiTab();
                break;
            case 4:
                SwitchShopCeShiTab();
                break;
            default:
                UnityEngine.Debug.Log("error");
                break;
        }
        CEventManager.Instance.FireEvent<int>(EEventType.ET_CallShopWithShopIndex, ShopBaseId);
    }

    /// <summary>
    /// Maps a header object name to its tab type. Unknown names give -1, which the Switch guards
    /// treat as an error and SetActiveContentTab never matches.
    /// </summary>
    private GameDefine_Globe.ShopPanelTabType GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "CeShi":
                return GameDefine_Globe.ShopPanelTabType.CeShiTab;
            case "ShangHui":
                return GameDefine_Globe.ShopPanelTabType.HuiTab;
            case "ShangChengTab":
                return GameDefine_Globe.ShopPanelTabType.ChengTab;

            case "JiFenTab":
                return GameDefine_Globe.ShopPanelTabType.JIFENTab;

            case "ChongZhiTab":
                return GameDefine_Globe.ShopPanelTabType.ShopChongZhiPanel;
            default:
                return (GameDefine_Globe.ShopPanelTabType)(-1);
        }
    }

    /// <summary>
    /// Returns a border name for qualities 1 to 6; for example, 3 gives "common_border_3". Zero,
    /// negatives and 7 or above give an empty string.
    /// </summary>
    public static string GetItemQualityContent(int nQuality)
    {
        string strQuality = string.Empty;
        if (nQuality > 0 && nQuality < 7)
        {
            strQuality = "common_border_" + nQuality.ToString();
        }
        return strQuality;
    }

    private void SetPanelCallType(GameDefine_Globe.EPanelsCallType type)
    {
        m_callType = type;
    }

    /// <summary>
    /// The button object's name must be an integer string: 0 opens the recharge UI, 1 shows a tips
    /// alert from the client dictionary, and 2 opens the get-diamonds UI. Other numbers do nothing,
    /// and a non-numeric name makes int.Parse throw.
    /// </summary>
    public void OnClickPlusMoneyBtn(GameObject moneyTypeName)
    {

        switch (int.Parse(moneyTypeName.name))
        {
            case 0:
                UIManager.ShowUI(UIInfo.NewShop_RechargeUI, null);
                break;
            case 1:
                CEventManager.Instance.FireEvent<string>(EEventType.ET_PlantShopTipsAlert, StrDictionary.GetClientDictionaryString("#{1669272}"));
                break;
            case 2:
                UIManager.ShowUI(UIInfo.NewShop_GetDiamondsUI, null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ET_UI_ON_ENABLE is handled for any UI name, so the method returns unless IsEqualObjName
    /// accepts this one. The four listeners added here must mirror the four removed in
    /// HandleOnDisable.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent(EEventType.ET_NewShopCloseAllUI, CloseBtnOnClick);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_NewShopChangeTab, SwitchTab);

        CEventManager.Instance.RegisterEvent<GameDefine_Globe.EPanelsCallType>(EEventType.ET_ShowPanels, SetPanelCallType);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ET_NewShopOpenTab, SwitchShopOpenTab);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.ET_NewShopCloseAllUI, CloseBtnOnClick);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_NewShopChangeTab, SwitchTab);
        CEventManager.Instance.UnRegisterEvent<GameDefine_Globe.EPanelsCallType>(EEventType.ET_ShowPanels, SetPanelCallType);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ET_NewShopOpenTab, SwitchShopOpenTab);

        GameDefine_Globe.EPanelsCallType openType = m_callType;
        // On every disable of this root, ET_CheckShopUIRefreshCount is fired after the shop
        // listeners are removed.
        CEventManager.Instance.FireEvent(EEventType.ET_CheckShopUIRefreshCount);
    }

    /// <summary>
    /// Runs the disable path itself, clears PlayerDataPool.IsGoToShop, then removes the two
    /// listeners that Awake registered.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        GameManager.gameManager.PlayerDataPool.IsGoToShop = false;
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_ON_DISABLE, HandleOnDisable);
    }
}
