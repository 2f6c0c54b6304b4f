/// <summary>
/// 刺青面板
/// </summary>

using Games.GlobeDefine;
using Games.Pet;
using Shark;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TattooPanelTabType = Games.GlobeDefine.GameDefine_Globe.TattooPanelTabType;

public class TattooPanel : ComponentBase
{
    /// <summary>
    /// Six numeric ids filled in Awake, one per tab, in the order strengthen, 魂王, inlay, 专精, 连锻造,
    /// 切磨雕.
    /// </summary>
    int[] m_panelArr;

    #region 字段

    /// <summary>
    /// 右侧相关页面 (连锻造\符石\精研共享一页属性)
    /// </summary>
    public UIAttributePage RightTabAttributePage;

    /// <summary>
    /// 右侧按钮集合
    /// </summary>
    public GameObject RightTabBtns;

    /// <summary>
    /// 连锻造 - 符石 - 红点1
    /// </summary>
    public GameObject m_EquipSetStoneRedPoint1;

    /// <summary>
    /// 连锻造 - 符石 - 红点2 (刻印)
    /// </summary>
    public GameObject m_EquipSetStoneRedPoint2;

    /// <summary>
    /// 所有面板容器 - 方便使用DefaultPlay播动画
    /// </summary>
    public GameObject m_panelContainer;

    /// <summary>
    /// 镶嵌红点
    /// </summary>
    public GameObject m_inlayRedPoint;

    /// <summary>
    /// 镶嵌
    /// </summary>
    public GameObject m_InlayPanel;

    /// <summary>
    /// 强化
    /// </summary>
    public GameObject m_EquipStrong;

    /// <summary>
    /// 符石打孔
    /// </summary>
    public GameObject m_EquipSetStoneUI;

    /// <summary>
    /// 装备精炼
    /// </summary>
    public GameObject m_EquipGhostPanel;

    /// <summary>
    /// 装备精炼红点
    /// </summary>
    public GameObject m_EquipGhostRedPoint;

    /// <summary>
    /// 装备魂王
    /// </summary>
    public GameObject m_EquipZhuHunPanel;

    /// <summary>
    /// 装备魂王红点
    /// </summary>
    public GameObject m_EquipZhuHunRedPoint;

    /// <summary>
    /// tab按钮的Grid
    /// </summary>
    public UIGrid m_TabGrid;

    /// <summary>
    /// 镶嵌Button
    /// </summary>
    public GameObject m_InlayTab;

    /// <summary>
    /// 左侧ScrollView
    /// </summary>
    public UIScrollView m_ScrollView;

    /// <summary>
    ///装备强化红点
    /// </summary>
    public GameObject m_StrengthenRedPoint;

    /// <summary>
    /// Red-point marker for the 精研 tab, shown or hidden by CheckXiLianRedPoint.
    /// </summary>
    public GameObject m_EquipXiLianRedPoint;
    /// <summary>
    /// Sub panel shown for Tab_Tactics; SetAttributes adds an EquipXiLianPanel component to it if
    /// it has none.
    /// </summary>
    public GameObject m_XiLianPanel;

    #endregion

    #region 方法

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitVariables()
    {
        // MAX_TAB_COUNT has to be set before the array is sized. Awake writes six slots, so a
        // smaller value would throw IndexOutOfRangeException.
        MAX_TAB_COUNT = 6;
        m_panelArr = new int[MAX_TAB_COUNT];
        m_currentTabIndex = TattooPanelTabType.Tab_Invalid;
    }
    private int MAX_TAB_COUNT; // 最大面板数量
    /// <summary>
    /// Start reads this as unset when its integer value is -1, and only then falls back to the
    /// strengthen page.
    /// </summary>
    private TattooPanelTabType m_currentTabIndex;
    /// <summary>
    /// While true, every Switch... click handler and both SwitchTab overloads return at once, so
    /// clicks during loading are ignored.
    /// </summary>
    private bool m_bLoading = false;
    /// <summary>
    /// Order matters here. SetAttributes must run first, because the red-point checks,
    /// HandleOnEnable and Start all use the objects it fetches. The two button-mask events are
    /// registered here and removed only in Dispose. The other events are added and removed by
    /// HandleOnEnable and HandleOnDisable.
    /// </summary>
    public override void Awake()
    {
        InitVariables();

        SetAttributes();

        int i = 0;
        m_panelArr = new int[MAX_TAB_COUNT];
        // 强化
        m_panelArr[i++] = 50;
        // 魂王
        m_panelArr[i++] = 63;
        // 镶嵌
        m_panelArr[i++] = 52;
        // 专精
        m_panelArr[i++] = 53;
        // 连锻造
        m_panelArr[i++] = 57;
        // 切磨雕
        m_panelArr[i++] = 59;

        // Red points are computed once here. Later changes come through the refresh events
        // registered in HandleOnEnable, except the 魂王 point, which has no refresh event.
        CheckEquipSetStoneRedPoint();
        CheckEquipStrengthenRedPoint();
        CheckXiLianRedPoint();
        CheckEquipGhostRedPoint();
        CheckEquipZhuHun();

        m_currentTabIndex = TattooPanelTabType.Tab_Invalid;
        // Calls HandleOnEnable directly with this panel's root name, the same string form that
        // ChangeButtonMask passes, so the panel's events are set up without waiting for that
        // event.
        HandleOnEnable(rootObj.name);

        Start();

        // Both handlers get a name string from the event and act only when IsEqualObjName accepts
        // it, so mask changes for other panels are ignored.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ChangeButtonMask, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ResumeButtonMask, HandleOnDisable);
    }

    /// <summary>
    /// 根据Map设置属性
    /// </summary>
    private void SetAttributes()
    {
        // Every reference is taken by position from the AttributeList, so the prefab's list order
        // is a contract. Slots 0–15 hold the page, the markers and the sub panels; 16–22 are
        // buttons; 23–25 are the tab grid, the inlay tab and the scroll view. Reordering or
        // removing an entry binds the wrong object or throws.
        AttributeList attrList = rootObj.GetComponent<AttributeList>();

        RightTabAttributePage = attrList.m_lstGameObj[0].GetComponent<UIAttributePage>();
        RightTabBtns = attrList.m_lstGameObj[1];
        m_EquipSetStoneRedPoint1 = attrList.m_lstGameObj[2];
        m_EquipSetStoneRedPoint2 = attrList.m_lstGameObj[3];

        m_panelContainer = attrList.m_lstGameObj[4];

        m_inlayRedPoint = attrList.m_lstGameObj[5];

        m_InlayPanel = attrList.m_lstGameObj[6];
        m_EquipStrong = attrList.m_lstGameObj[7];

        // Each sub panel gets its logic component here, if it lacks one, before any tab switch can
        // enable it.
        CheckAndAddComp(m_EquipStrong, typeof(StrengthenEquipPanel));

        m_EquipSetStoneUI = attrList.m_lstGameObj[8];

        CheckAndAddComp(m_EquipSetStoneUI, typeof(EquipSetStoneUILogic));

        m_EquipGhostPanel = attrList.m_lstGameObj[9];

        CheckAndAddComp(m_EquipGhostPanel, typeof(EquipGhostUILogic));

        m_EquipGhostRedPoint = attrList.m_lstGameObj[10];

        m_EquipZhuHunPanel = attrList.m_lstGameObj[11];

        CheckAndAddComp(m_EquipZhuHunPanel, typeof(EquipZhuHunUILogic));

        m_EquipZhuHunRedPoint = attrList.m_lstGameObj[12];

        m_StrengthenRedPoint = attrList.m_lstGameObj[13];

        m_EquipXiLianRedPoint = attrList.m_lstGameObj[14];

        m_XiLianPanel = attrList.m_lstGameObj[15];
        CheckAndAddComp(m_XiLianPanel, typeof(EquipXiLianPanel));

        CheckAndAddComp<InlayPanel>(m_InlayPanel);
        // Slot 16 is the close button. Slots 17–22 go to the book (strengthen), inlay, rune,
        // tactics, ghost and 魂王 tab handlers in that order.
        attrList.m_lstGameObj[16].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
        attrList.m_lstGameObj[17].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchBookTab));
        attrList.m_lstGameObj[18].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchInlayTab));
        attrList.m_lstGameObj[19].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchEquipStoneTab));
        attrList.m_lstGameObj[20].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchTacticsTab));
        attrList.m_lstGameObj[21].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchEquipGhostTab));
        attrList.m_lstGameObj[22].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchEquipZhuHunTab));
        m_TabGrid = attrList.m_lstGameObj[23].GetComponent<UIGrid>();
        m_InlayTab = attrList.m_lstGameObj[24];
        m_ScrollView = attrList.m_lstGameObj[25].GetComponent<UIScrollView>();
    }

    /// <summary>
    /// Init the FunctionOpen.
    /// </summary>
    void InitFunctionOpen()
    {
        // Builds the hide list from fixed hierarchy paths under RightTabBtns. If a node is
        // renamed, Find returns null and reading .gameObject throws.
        FunctionOpen func = CheckAndAddComp<FunctionOpen>(rootObj);
        func.m_HideObjList = new List<GameObject>();
        func.m_HideObjList.Add(rootTransform.Find("MainPanel/Panel/Scroll View/RightTabBtns/BookTab").gameObject);
        func.m_HideObjList.Add(rootTransform.Find("MainPanel/Panel/Scroll View/RightTabBtns/InlayTab").gameObject);
        func.m_HideObjList.Add(rootTransform.Find("MainPanel/Panel/Scroll View/RightTabBtns/EquipStoneTab").gameObject);
        func.m_HideObjList.Add(rootTransform.Find("MainPanel/Panel/Scroll View/RightTabBtns/TacticsTab").gameObject);
        func.m_HideObjList.Add(rootTransform.Find("MainPanel/Panel/Scroll View/RightTabBtns/EquipGhostTab").gameObject);
        func.m_HideObjList.Add(rootTransform.Find("MainPanel/Panel/Scroll View/RightTabBtns/EquipZhuHunTab").gameObject);
        func.CheckFunctionOpen();
    }
    #endregion

    #region 方法

    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        // Keeps only the last decimal digit of the cached UI info as the tab value; for example, a
        // cached 1235 gives 5. A negative cache gives a remainder of zero or below in C# (-7 % 10
        // is -7), so it skips to the default path, but a remainder of 0 still selects tab value 0.
        int nValue = UIManager.GetCacheUIInfo() % 10;

        if (nValue >= 0)
        {
            // SwitchTab also fires the matching tab button's click, so the button state matches
            // the panel that is shown.
            SwitchTab((TattooPanelTabType)nValue);
            return;
        }

        // Falls back to the strengthen page only when no tab has been recorded and nothing is
        // loading.
        if (((int)m_currentTabIndex == -1) && !m_bLoading)
        {
            SetActiveContentTab(TattooPanelTabType.Tab_Strength, true);
        }
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    private void Update() { }

    /// <summary>
    /// 进阶面板关闭按钮点击事件
    /// </summary>
    public void CloseBtnOnClick()
    {
        // Tips are closed before UI 49 is closed, and the click sound plays after both.
        CEventManager.Instance.FireEvent(EEventType.EEvent_TipsClose);
        UIManager.CloseUI(49);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1.0f);
    }

    /// <summary>
    /// 关闭所有子面板
    /// </summary>
    private void CloseAllPanel()
    {
        m_EquipSetStoneUI.SetActive(false);
        m_EquipStrong.SetActive(false);
        m_InlayPanel.SetActive(false);
        m_XiLianPanel.SetActive(false);
        m_EquipGhostPanel.SetActive(false);
        m_EquipZhuHunPanel.SetActive(false);
    }

    /// <summary>
    /// 设置当前可用的标签页
    /// </summary>
    /// <param name="tabIndex">标签页的索引</param>
    private void SetActiveContentTab(TattooPanelTabType tabIndex, bool bIsNormal = true)
    {
        // All six sub panels are hidden first, so at most one is visible afterwards. A tab value
        // with no case, such as Tab_Grain or Tab_Invalid, leaves them all hidden.
        CloseAllPanel();
        switch (tabIndex)
        {
            case TattooPanelTabType.Tab_Forge:
                {
                    m_EquipSetStoneUI.SetActive(true);
                }
                break;
            case TattooPanelTabType.Tab_Strength:
                {
                    m_EquipStrong.SetActive(true);
                }
                break;
            case TattooPanelTabType.Tab_Inlay:
                {
                    m_InlayPanel.SetActive(true);
                }
                break;
            case TattooPanelTabType.Tab_Tactics:
                {
                    m_XiLianPanel.SetActive(true);
                }
                break;
            case TattooPanelTabType.Tab_Book:
                {
                    // Tab_Book shows no local panel; it only raises Equip1_Interroga, so the
                    // content area stays empty after CloseAllPanel.
                    SetSkipToHandMadePanel();
                } break;

            case TattooPanelTabType.Tab_EquipGhost:
                {
                    m_EquipGhostPanel.SetActive(true);
                }
                break;
            case TattooPanelTabType.Tab_EquipZhuHun:
                {
                    // Only the 魂王 tab writes itself to the UI cache; Start reads the last digit of
                    // that cache the next time it runs.
                    UIManager.AddCacheUIInfo((int)tabIndex);

                    m_EquipZhuHunPanel.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// 跳到制造界面
    /// </summary>
    private void SetSkipToHandMadePanel()
    {
        // Sends the cached clicked equipment's guid if there is one, otherwise 0, so
        // Equip1_Interroga is raised in both cases.
        if (UIManager.ContanisCacheClickedEquip())
        {
            long lGuid = UIManager.GetCacheClickedEquip();

            CEventManager.Instance.FireEvent<long>(EEventType.Equip1_Interroga, lGuid);

            return;
        }

        CEventManager.Instance.FireEvent<long>(EEventType.Equip1_Interroga, 0);
    }

    // 高级轮回按钮点击事件
    public void SwitchGrainTab()
    {
        if (m_bLoading) return;
        // The active page's object name is only checked against the known tab names. The tab that
        // opens is always the fixed one in the call below, whatever page is active.
        string Tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(Tab_Name) == TattooPanelTabType.Tab_Invalid)
        {
            Debug.LogError("TattooPanel : SwitchGrainTab () is error TabType .");
            return;
        }

        // Tab_Grain has no case in SetActiveContentTab, so this call only hides every sub panel.
        SetActiveContentTab(TattooPanelTabType.Tab_Grain);
    }

    // 符石按钮点击事件
    public void SwitchEquipStoneTab()
    {
        if (m_bLoading) return;
        // The sound plays before the page-name check, so it is heard even when the switch is
        // refused.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        string Tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(Tab_Name) == TattooPanelTabType.Tab_Invalid)
        {
            Debug.LogError("TattooPanel : SwitchForgeTab () is error TabType .");
            return;
        }

        SetActiveContentTab(TattooPanelTabType.Tab_Forge);
    }

    /// <summary>
    /// 装备精炼
    /// </summary>
    public void SwitchEquipGhostTab()
    {
        if (m_bLoading) return;
        // As in SwitchEquipStoneTab, the sound plays before the page-name check.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        string Tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(Tab_Name) == TattooPanelTabType.Tab_Invalid)
        {
            Debug.LogError("TattooPanel : SwitchEquipGhostTab () is error TabType .");
            return;
        }

        SetActiveContentTab(TattooPanelTabType.Tab_EquipGhost);
    }

    /// <summary>
    /// 装备魂王
    /// </summary>
    public void SwitchEquipZhuHunTab()
    {
        if (m_bLoading) return;

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        string Tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(Tab_Name) == TattooPanelTabType.Tab_Invalid)
        {
            Debug.LogError("TattooPanel : SwitchEquipGhostTab () is error TabType .");
            return;
        }

        // Entering the tab clears the first-time flag and hides the 魂王 red point. Only
        // CheckEquipZhuHun, which runs in Awake, turns that point back on.
        GameManager.gameManager.IsZhuHunFirst = false;
        m_EquipZhuHunRedPoint.SetActive(false);
        SetActiveContentTab(TattooPanelTabType.Tab_EquipZhuHun);
    }

    //制造 - 按钮
    public void SwitchBookTab()
    {
        if (m_bLoading) return;
        string Tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(Tab_Name) == TattooPanelTabType.Tab_Invalid)
        {
            Debug.LogError("TattooPanel : SwitchBookTab () is error TabType .");
            return;
        }

        // The BookTab button opens the strengthen page, matching GetTabType, which maps "BookTab"
        // to Tab_Strength.
        SetActiveContentTab(TattooPanelTabType.Tab_Strength);
    }

    //镶嵌 - 按钮
    public void SwitchInlayTab()
    {
        if (m_bLoading) return;
        string Tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(Tab_Name) == TattooPanelTabType.Tab_Invalid)
        {
            Debug.LogError("TattooPanel : SwitchInlayTab () is error TabType .");
            return;
        }
        SetActiveContentTab(TattooPanelTabType.Tab_Inlay);
    }

    //精研体系 - 按钮
    public void SwitchTacticsTab()
    {
        if (m_bLoading) return;
        string Tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(Tab_Name) == TattooPanelTabType.Tab_Invalid)
        {
            Debug.LogError("TattooPanel : SwitchTacticsTab () is error TabType .");
            return;
        }

        // Unlike the rune, ghost and 魂王 handlers, this sound plays only after the page name is
        // accepted.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        SetActiveContentTab(TattooPanelTabType.Tab_Tactics);
    }

    public void SwitchTrainTab()
    {
        if (m_bLoading) return;

        string Tab_Name = RightTabAttributePage.curActivePage.gameObject.name;

        if (GetTabType(Tab_Name) == TattooPanelTabType.Tab_Invalid)
        {
            Debug.LogError("TattooPanel : SwitchTrainTab () is error TabType .");
            return;
        }

        // Opens Tab_Book, which passes control to SetSkipToHandMadePanel instead of showing a
        // local panel.
        SetActiveContentTab(TattooPanelTabType.Tab_Book);
    }

    /// <summary>
    /// 从右侧标签页的名字获取到索引
    /// </summary>
    /// <param name="tab_Name">标签页的名称</param>
    /// <returns>标签页的索引</returns>
    private TattooPanelTabType GetTabType(string tab_Name)
    {
        // Maps right-side button object names to tab types. Any other name returns Tab_Invalid,
        // and so does null, because a null string matches no case.
        switch (tab_Name)
        {
            // 0
            case "GrainTab":
                return TattooPanelTabType.Tab_Grain;
            // 1
            case "EquipStoneTab":
                return TattooPanelTabType.Tab_Forge;
            // 2
            case "BookTab":
                return TattooPanelTabType.Tab_Strength;
            // 3
            case "InlayTab":
                return TattooPanelTabType.Tab_Inlay;
            case "TacticsTab":
                return TattooPanelTabType.Tab_Tactics;
            // 5
            case "TrainTab":
                return TattooPanelTabType.Tab_Book;
            case "EquipGhostTab":
                return TattooPanelTabType.Tab_EquipGhost;
            case "EquipZhuHunTab":
                return TattooPanelTabType.Tab_EquipZhuHun;
        }

        return TattooPanelTabType.Tab_Invalid;
    }

    private void SwitchTab(TattooPanelTabType type)
    {
        if (m_bLoading) return;

        SetActiveContentTab(type);

        // Finds the tab button by the enum member's name, so RightTabBtns needs a child with
        // exactly that name. If there is none, only the panel switch happens.
        Transform tabTrans = RightTabBtns.transform.Find(type.ToString());
        GameObject obj = tabTrans != null ? tabTrans.gameObject : null;

        if (obj != null)
        {
            // Each matching tab child needs an "InactiveBtn" child. The null checks only cover a
            // missing ProUIButton or a missing onClickObj handler.
            ProUIButton button = obj.transform.Find("InactiveBtn").GetComponent<ProUIButton>();

            if (button != null && button.onClickObj != null)
                button.onClickObj(button);
        }
    }



    /// <summary>
    /// Same as the one-argument SwitchTab, but passes bIsNormal through to SetActiveContentTab; the
    /// QiLing handlers call it with false.
    /// </summary>
    private void SwitchTab(TattooPanelTabType type, bool bIsNormal)
    {
        if (m_bLoading) return;

        SetActiveContentTab(type, bIsNormal);

        Transform tabTrans = RightTabBtns.transform.Find(type.ToString());
        GameObject obj = tabTrans != null ? tabTrans.gameObject : null;

        if (obj != null)
        {
            ProUIButton button = obj.transform.Find("InactiveBtn").GetComponent<ProUIButton>();

            if (button != null && button.onClickObj != null)
                button.onClickObj(button);
        }
    }

    /// <summary>
    /// 显示镶嵌红点
    /// </summary>
    /// <param name="isShow"></param>
    private void ShowInlayRedPoint(bool isShow)
    {
        m_inlayRedPoint.SetActive(isShow);
    }

    private void SelectedAppointedEquip(Games.Item.CItem equip)
    {
        // Sorts the equip pack by component, then walks it and stores the position of the first
        // item whose adjusted equip point equals the given item's. Items whose point is None are
        // skipped. If nothing matches, SelectedEquipIndex is left as it was. The stored index is a
        // position in this component-sorted list, not in the raw pack; OrderBy is stable, so items
        // with equal components keep their pack order.
        List<Games.Item.CItem> equipList = GameManager.gameManager.PlayerDataPool.EquipPack.ItemList.OrderBy(item => item.GetEquipAttrTab.Component).ToList();
        int equipCount = equipList.Count;
        for (int i = 0; i < equipCount; i++)
        {
            Games.Item.CItem item = equipList[i];
            EEquipPoint point = (EEquipPoint)GameManager.gameManager.PlayerDataPool.InlayData.AdjustEquipPoint(item);
            if (point == EEquipPoint.None)
                continue;
            if ((int)point == GameManager.gameManager.PlayerDataPool.InlayData.AdjustEquipPoint(equip))
            {
                // 设置选中装备
                GameManager.gameManager.PlayerDataPool.InlayData.SelectedEquipIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Registers the per-panel handlers and refreshes the equipment red points. It runs from Awake
    /// and again each time ChangeButtonMask carries a name that IsEqualObjName accepts.
    /// HandleOnDisable undoes each registration made here.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent(EEventType.ClosePanel_Equip, CloseBtnOnClick);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ShowRedDot_Equip, ShowInlayRedPoint);
        if (GameManager.gameManager.UpAndRedPointManager != null)
            GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
        CEventManager.Instance.RegisterEvent<Games.Item.CItem>(EEventType.SelectedAppointedEquip, SelectedAppointedEquip);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.RefreshEquipSetStone, CheckEquipStoneRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.RefreshEquipStrenRedPoint, CheckEquipStrengthenRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.RefreshXiLianRedPoint, CheckXiLianRedPoint);
        CEventManager.Instance.RegisterEvent<long>(EEventType.Event_UsedBtnOpt_QiLing_Set0, UsedBtnOpt_QiLing_Set0);
        CEventManager.Instance.RegisterEvent<int>(EEventType.Event_UseBtnOpt_QiLingItem_Set0, Event_UseBtnOpt_QiLingItem_Set0);
        CEventManager.Instance.RegisterEvent(EEventType.EquipGhostRedPoint, CheckEquipGhostRedPoint);

        // Checked last, after registration, so the inlay tab is hidden whenever the panel is
        // enabled with function bit 201 set.
        CheckInlayTab();
    }

    /// <summary>
    /// Runs on ResumeButtonMask and from Dispose. The name check must pass for anything to be
    /// unregistered.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.ClosePanel_Equip, CloseBtnOnClick);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ShowRedDot_Equip, ShowInlayRedPoint);
        CEventManager.Instance.UnRegisterEvent<Games.Item.CItem>(EEventType.SelectedAppointedEquip, SelectedAppointedEquip);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.RefreshEquipSetStone, CheckEquipStoneRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.RefreshEquipStrenRedPoint, CheckEquipStrengthenRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.RefreshXiLianRedPoint, CheckXiLianRedPoint);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.Event_UsedBtnOpt_QiLing_Set0, UsedBtnOpt_QiLing_Set0);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.Event_UseBtnOpt_QiLingItem_Set0, Event_UseBtnOpt_QiLingItem_Set0);
        CEventManager.Instance.UnRegisterEvent(EEventType.EquipGhostRedPoint, CheckEquipGhostRedPoint);
    }

    /// <summary>
    /// 检查镶嵌标签开放
    /// </summary>
    private void CheckInlayTab()
    {
        // When function-open bit 201 is set, the inlay tab is hidden and the grid and scroll view
        // are laid out again so the other tabs close the gap. When the bit is clear nothing
        // changes, so a tab hidden earlier is not shown again here.
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 201))
        {
            m_InlayTab.SetActive(false);
            m_TabGrid.Reposition();
            m_ScrollView.ResetPosition();
        }
    }
    /// <summary>
    /// 打孔红点
    /// </summary>
    private void CheckEquipSetStoneRedPoint()
    {
        // Both rune markers use the single result from EquipSetStoneManager.
        bool isShow = GameManager.gameManager.EquipSetStoneManager.EquipSetStoneRedPointCheck();
        m_EquipSetStoneRedPoint1.SetActive(isShow);
        m_EquipSetStoneRedPoint2.SetActive(isShow);
    }

    /// <summary>
    /// 符石红点
    /// </summary>
    private void CheckEquipStoneRedPoint(bool bFlag)
    {
        // Event-driven version: takes the flag from RefreshEquipSetStone instead of asking the
        // manager.
        m_EquipSetStoneRedPoint1.SetActive(bFlag);
        m_EquipSetStoneRedPoint2.SetActive(bFlag);
    }

    private void CheckEquipStrengthenRedPoint()
    {
        bool isShow = GameManager.gameManager.UpAndRedPointManager.CheckEquipQH();
        m_StrengthenRedPoint.SetActive(isShow);
    }

    /// <summary>
    /// 精研红点检查
    /// </summary>
    private void CheckXiLianRedPoint()
    {
        m_EquipXiLianRedPoint.SetActive(GameManager.gameManager.UpAndRedPointManager.IsXiLianRedPoint());
    }
    // 装备精炼红点
    private void CheckEquipGhostRedPoint()
    {
        m_EquipGhostRedPoint.SetActive(GameManager.gameManager.UpAndRedPointManager.CheckEquipGhostRedPoint());
    }
    // 装备魂王红点
    void CheckEquipZhuHun()
    {
        // Called only from Awake; no event refreshes this marker while the panel is open.
        m_EquipZhuHunRedPoint.SetActive(GameManager.gameManager.UpAndRedPointManager.CheckEquipZhuHun());
    }
    void UsedBtnOpt_QiLing_Set0(long lGuid)
    {
        // Switches to the rune tab before raising Set1, so the forge panel is already active when
        // Set1 fires with the same guid.
        SwitchTab(TattooPanelTabType.Tab_Forge, false);

        CEventManager.Instance.FireEvent(EEventType.Event_UsedBtnOpt_QiLing_Set1, lGuid);
    }

    void Event_UseBtnOpt_QiLingItem_Set0(int nStoneId)
    {
        // Same order as UsedBtnOpt_QiLing_Set0: the rune tab opens first, then the stone id is
        // forwarded in Set1.
        SwitchTab(TattooPanelTabType.Tab_Forge, false);

        CEventManager.Instance.FireEvent(EEventType.Event_UseBtnOpt_QiLingItem_Set1, nStoneId);
    }

    public override void Dispose()
    {
        // Unregisters the per-panel events first, then the two mask events from Awake, so
        // ChangeButtonMask can no longer register them again.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ChangeButtonMask, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ResumeButtonMask, HandleOnDisable);
    }
    #endregion
}
