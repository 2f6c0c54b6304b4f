/*
 * Hosts a compound window with eight content panels and a column of tab buttons, and keeps one
 * panel visible at a time. Awake binds panels and buttons from an AttributeList by fixed index,
 * lets FunctionOpen hide six of the tab buttons, and attaches a controller to each panel. It then
 * calls Start, which reopens the tab cached in UIManager (or MenPiaoTab) and runs any pending
 * start callbacks. SetActiveContentTab is the one place that toggles the eight panels, calls Init
 * on the shown panel's controller and, for six of the eight tabs, writes the tab back to the
 * UIManager cache. Tabs can also be switched through E_Task_UI_CommandSwitchTab, whose listener
 * follows this root object's enable and disable events; Dispose removes all three registrations.
 */
using UnityEngine;
using Shark;
using System;

public class DiamondCompoundPanel : ComponentBase
{
    /// <summary>
    /// Prefab-ordered object list that SetAttributes reads by index 0 to 19, so reordering its
    /// entries rebinds panels and buttons to different fields.
    /// </summary>
    AttributeList m_attributeList;

    /// <summary>
    /// Tab page whose curActivePage name most Switch*Tab handlers check before they change panels.
    /// </summary>
    UIAttributePage RightTabAttributePage;


    /// <summary>
    /// Content panels, one per TabType except InvalidTab; each case in SetActiveContentTab
    /// activates one of them and deactivates the other seven.
    /// </summary>
    GameObject m_menPiaoHechengPanel;
    GameObject m_equipHechengPanel;
    GameObject m_normalCompoundPanel;
    GameObject m_petEquipHechengPanel;
    GameObject m_peishiCompoundPanel;
    GameObject m_JuHunPanel;
    GameObject m_benYuanCompoundPanel;
    GameObject m_jieYuanCompoundPanel;
    /// <summary>
    /// Parent of the tab buttons; SwitchTab finds a child by TabType name, so child names must
    /// match the enum member names.
    /// </summary>
    GameObject RightTabBtns;
    GameObject m_redPoint;

    /// <summary>
    /// Last tab given to SetActiveContentTab, including values that match none of its cases.
    /// </summary>
    TabType m_currentTabIndex;

    bool m_isCloseByCloseBtn; //標記是否是通過點擊關閉按鈕關閉的，如果是，則不打開人物界面

    //for quick set Inlay;
    InlayData m_inlayData;

    /// <summary>
    /// Reset to 0 in Awake; nothing else in this class reads or writes it.
    /// </summary>
    int DiamondId { get; set; }

    #region New v1.5
    /// <summary>
    /// Order matters: SetAttributes must fill the panel fields before InitFunctionOpen, the
    /// controller attachment and Start use them.
    /// </summary>
    public override void Awake()
    {
        m_isCloseByCloseBtn = false;
        DiamondId = 0;
        m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;
        UIManager.CloseUI(296);

        SetAttributes();
        InitFunctionOpen();

 
        // Attaches a controller component to each of the eight panels before Start shows the first
        // tab.
        this.CheckAndAddComp<MenPiaoCompoundPanel>(m_menPiaoHechengPanel); 
        this.CheckAndAddComp<NormalCompoundPanel>(m_normalCompoundPanel.gameObject);
        this.CheckAndAddComp<EquipCompoundPanel>(m_equipHechengPanel.gameObject);
        this.CheckAndAddComp<PetEquipCompoundPanel>(m_petEquipHechengPanel);
        this.CheckAndAddComp<PeiShiCompoundPanel>(m_peishiCompoundPanel);
        this.CheckAndAddComp<JuHunComposeUILogic>(m_JuHunPanel);
        this.CheckAndAddComp<BenYuanCompoundPanel>(m_benYuanCompoundPanel);
        this.CheckAndAddComp<JieYuanCompoundPanel>(m_jieYuanCompoundPanel);

        // Start runs here and drains the two start callbacks, so SetNormalOnStartDelegate and
        // SetQuickOnStartDelegate only take effect if called before Awake; a callback set later is
        // stored but never run.
        Start();

        // Registers the tab-command listener right away for this root, then keeps it in step with
        // later enable and disable events carrying the same root name.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.E_OnParentObjEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.E_OnParentObjDisable, HandleOnDisable);
    }
    #endregion

    /// <summary>
    /// Index map of the attribute list: 0 tab page, 1 to 8 the content panels, 9 tab button parent,
    /// 10 red point, 11 close button (UIButton), 12 to 19 the tab buttons (ProUIButton).
    /// </summary>
    void SetAttributes()
    {

        m_attributeList = GetAttrList();

        //Init UI
        RightTabAttributePage = m_attributeList.m_lstGameObj[0].GetComponent<UIAttributePage>();
        m_menPiaoHechengPanel = m_attributeList.m_lstGameObj[1];
        m_equipHechengPanel = m_attributeList.m_lstGameObj[2];
        m_normalCompoundPanel = m_attributeList.m_lstGameObj[3];
        m_petEquipHechengPanel = m_attributeList.m_lstGameObj[4];
        m_peishiCompoundPanel = m_attributeList.m_lstGameObj[5];
        m_JuHunPanel = m_attributeList.m_lstGameObj[6];
        m_benYuanCompoundPanel = m_attributeList.m_lstGameObj[7];
        m_jieYuanCompoundPanel = m_attributeList.m_lstGameObj[8];

        RightTabBtns = m_attributeList.m_lstGameObj[9];
        m_redPoint = m_attributeList.m_lstGameObj[10];


        // The close button is read as UIButton while the tab buttons are read as ProUIButton; if
        // an entry lacks that component, GetComponent returns null and adding the handler throws.
        m_attributeList.m_lstGameObj[11].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));

        m_attributeList.m_lstGameObj[12].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchMenPiaoTab));
        m_attributeList.m_lstGameObj[13].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchNormalTab));
        m_attributeList.m_lstGameObj[14].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchEquipTab));

        m_attributeList.m_lstGameObj[15].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchJuHunTab));
        m_attributeList.m_lstGameObj[16].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchPetEquipTab));

        m_attributeList.m_lstGameObj[17].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchBenYuanTab));

        m_attributeList.m_lstGameObj[18].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchPeiShiTab));

        m_attributeList.m_lstGameObj[19].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(SwitchJieYuanTab));
        
    }
    /// <summary>
    /// Hands FunctionOpen a fresh list of six tab buttons it may hide, then runs its check;
    /// MenPiaoTab and NormalTab are not in the list. Transform.Find returns null if a path under
    /// Panel/Scroll View/RightTabBtns is renamed, and reading gameObject then throws.
    /// </summary>
    void InitFunctionOpen()
    {
        FunctionOpen functionOpen = this.CheckAndAddComp<FunctionOpen>(rootObj);
        functionOpen.m_HideObjList = new System.Collections.Generic.List<GameObject>();
        functionOpen.m_HideObjList.Add(rootTransform.Find("Panel/Scroll View/RightTabBtns/RoleEquipTab").gameObject);
        functionOpen.m_HideObjList.Add(rootTransform.Find("Panel/Scroll View/RightTabBtns/JuHunTab").gameObject);
        functionOpen.m_HideObjList.Add(rootTransform.Find("Panel/Scroll View/RightTabBtns/PetEquipTab").gameObject);
        functionOpen.m_HideObjList.Add(rootTransform.Find("Panel/Scroll View/RightTabBtns/BenYuanTab").gameObject);
        functionOpen.m_HideObjList.Add(rootTransform.Find("Panel/Scroll View/RightTabBtns/PeiShiTab").gameObject);
        functionOpen.m_HideObjList.Add(rootTransform.Find("Panel/Scroll View/RightTabBtns/JieYuanTab").gameObject);
        functionOpen.CheckFunctionOpen();
    }

    /// <summary>
    /// One-shot callbacks run at the end of Start, the normal one before the quick one, and each is
    /// cleared after it runs.
    /// </summary>
    public delegate void OnStartDelegate();
    private OnStartDelegate m_normalStartDelegate, m_quickStartDelegate;
    private void Start()
    {
        // The cached value's last decimal digit picks the tab: a cached 12 gives 12 % 10 = 2,
        // RoleEquipTab. A negative value opens MenPiaoTab.
        int value = UIManager.GetCacheUIInfo();
        if (value >= 0)
            SwitchTab((value % 10));
        else
            SetActiveContentTab(TabType.MenPiaoTab);

        if (m_normalStartDelegate != null)
        {
            m_normalStartDelegate();
            m_normalStartDelegate = null;
        }
        if (m_quickStartDelegate != null)
        {
            m_quickStartDelegate();
            m_quickStartDelegate = null;
        }
    }

    /// <summary>
    /// Overwrites any callback set before, so only the latest one runs.
    /// </summary>
    public void SetNormalOnStartDelegate(OnStartDelegate vOnStartDelegate)
    {
        m_normalStartDelegate = vOnStartDelegate;
    }

    /// <summary>
    /// Overwrites any callback set before, so only the latest one runs.
    /// </summary>
    public void SetQuickOnStartDelegate(OnStartDelegate vOnStartDelegate)
    {
        m_quickStartDelegate = vOnStartDelegate;
    }

    /// <summary>
    /// Shows the panel, then calls onClickObj on the named tab's InactiveBtn child if it is set.
    /// This is also the handler for E_Task_UI_CommandSwitchTab. The int is cast without a range
    /// check, and a value outside -1 to 7 matches no panel case.
    /// </summary>
    void SwitchTab(int type)
    {
        TabType tType = (TabType)type;
        SetActiveContentTab(tType);
        // Child names must equal the enum names: TabType.PeiShiTab looks up the child "PeiShiTab".
        GameObject temp = RightTabBtns.transform.Find(tType.ToString()).gameObject;
        if (temp != null)
        {
            ProUIButton tabButton = temp.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (tabButton != null)
                if (tabButton.onClickObj != null)
                    tabButton.onClickObj(tabButton);

        }
    }

    /// <summary>
    /// Closes this window by the id UIPathData returns for its root object's name. If UIManager
    /// still returns a UI for that id afterwards, an existing PeiShiPanel is moved to local zero
    /// and its type is fired again on E_Task_SetCurrentPeiShiType.
    /// </summary>
    public void CloseBtnOnClick() //关闭Diamond
    {
        m_isCloseByCloseBtn = true;
        int nId = UIPathData.GetUIPathData(rootObj.name).id;
        UIManager.CloseUI(nId);
        GameManager.gameManager.SoundManager.PlaySoundEffect(SoundConfig.Audio_UI_Click_Close);
        if (UIManager.GetUIByUIInfo(nId) != null)
        {
            GameObject peiShiPanel = UIManager.GetUIByUIInfo(UIInfo.PeiShiPanel);
            if (peiShiPanel != null)
            {
                peiShiPanel.transform.localPosition = Vector3.zero;

                // CheckAndAddComp targets the PeiShi panel object here, not this window's own
                // root.
                var peiShiControler = this.CheckAndAddComp<PeiShiUILogic>(peiShiPanel);
                CEventManager.Instance.FireEvent(EEventType.E_Task_SetCurrentPeiShiType, peiShiControler.Type);
            }
        }
    }

    /// <summary>
    /// InvalidTab and any unknown value match no case, so only m_currentTabIndex changes. JuHunTab
    /// calls no Init, and JuHunTab and PetEquipTab write no cache, so Start reopens whichever tab
    /// was cached before them.
    /// </summary>
    void SetActiveContentTab(TabType tabIndex)
    {
        m_currentTabIndex = tabIndex;

        switch (tabIndex)
        {
            //普通合成
            case TabType.NormalTab:
                m_normalCompoundPanel.gameObject.SetActive(true);
                m_menPiaoHechengPanel.gameObject.SetActive(false);
                m_equipHechengPanel.gameObject.SetActive(false);
                m_petEquipHechengPanel.gameObject.SetActive(false);
                //Init normal 
                var ttt = this.CheckAndAddComp<NormalCompoundPanel>(m_normalCompoundPanel);
                ttt.Init();
                m_JuHunPanel.SetActive(false);
                m_peishiCompoundPanel.gameObject.SetActive(false);
                m_benYuanCompoundPanel.gameObject.SetActive(false);
                m_jieYuanCompoundPanel.gameObject.SetActive(false);

                // Start reads this cached value back through the modulo 10 on the next open.
                UIManager.AddCacheUIInfo((int)m_currentTabIndex);

                break;

            //镶嵌钻石面板
            case TabType.MenPiaoTab:
                m_normalCompoundPanel.gameObject.SetActive(false);
                m_menPiaoHechengPanel.gameObject.SetActive(true);
                m_equipHechengPanel.gameObject.SetActive(false);
                m_petEquipHechengPanel.gameObject.SetActive(false);
                //Init Men Piao
                var tttt = this.CheckAndAddComp<MenPiaoCompoundPanel>(m_menPiaoHechengPanel);
                tttt.Init();             
                m_JuHunPanel.SetActive(false);
                m_peishiCompoundPanel.gameObject.SetActive(false);
                m_benYuanCompoundPanel.gameObject.SetActive(false);
                m_jieYuanCompoundPanel.gameObject.SetActive(false);

                UIManager.AddCacheUIInfo((int)m_currentTabIndex);
                break;

            //为装备法宝镶嵌钻石
            case TabType.RoleEquipTab:
                m_normalCompoundPanel.gameObject.SetActive(false);
                m_menPiaoHechengPanel.gameObject.SetActive(false);
                m_equipHechengPanel.gameObject.SetActive(true);
                m_petEquipHechengPanel.gameObject.SetActive(false);
                //init 
                var tttt2 = this.CheckAndAddComp<EquipCompoundPanel>(m_equipHechengPanel);
                tttt2.Init();               
                m_JuHunPanel.SetActive(false);
                m_peishiCompoundPanel.gameObject.SetActive(false);
                m_benYuanCompoundPanel.gameObject.SetActive(false);
                m_jieYuanCompoundPanel.gameObject.SetActive(false);
                UIManager.AddCacheUIInfo((int)m_currentTabIndex);
                break;

            //主将钻石聚魂
            case TabType.JuHunTab:
                m_normalCompoundPanel.gameObject.SetActive(false);
                m_menPiaoHechengPanel.gameObject.SetActive(false);
                m_equipHechengPanel.gameObject.SetActive(false);
                m_JuHunPanel.SetActive(true);
                m_peishiCompoundPanel.gameObject.SetActive(false);
                m_petEquipHechengPanel.gameObject.SetActive(false);
                m_benYuanCompoundPanel.gameObject.SetActive(false);
                m_jieYuanCompoundPanel.gameObject.SetActive(false);
                // No Init and no cache write for this tab.
                break;

            //魂兽镶嵌钻石
            case TabType.PetEquipTab:
                m_normalCompoundPanel.gameObject.SetActive(false);
                m_menPiaoHechengPanel.gameObject.SetActive(false);
                m_equipHechengPanel.gameObject.SetActive(false);
                m_JuHunPanel.SetActive(false);
                m_peishiCompoundPanel.gameObject.SetActive(false);
                m_petEquipHechengPanel.gameObject.SetActive(true);

                //init
                var tttt3 = this.CheckAndAddComp<PetEquipCompoundPanel>(m_petEquipHechengPanel);
                tttt3.Init();

                m_benYuanCompoundPanel.gameObject.SetActive(false);
                m_jieYuanCompoundPanel.gameObject.SetActive(false);
                // No cache write for this tab, so the tab cached before it stays.
                break;

            //镶嵌本源钻石面板
            case TabType.BenYuanTab:
                m_normalCompoundPanel.gameObject.SetActive(false);
                m_menPiaoHechengPanel.gameObject.SetActive(false);
                m_equipHechengPanel.gameObject.SetActive(false);
                m_petEquipHechengPanel.gameObject.SetActive(false);
                m_JuHunPanel.SetActive(false);
                m_peishiCompoundPanel.gameObject.SetActive(false);
                m_benYuanCompoundPanel.gameObject.SetActive(true);
                //Init 
                var tttt5 = this.CheckAndAddComp<BenYuanCompoundPanel>(m_benYuanCompoundPanel);
                tttt5.Init();
                m_jieYuanCompoundPanel.gameObject.SetActive(false);

                UIManager.AddCacheUIInfo((int)m_currentTabIndex);
                break;
            case TabType.PeiShiTab:
                m_normalCompoundPanel.gameObject.SetActive(false);
                m_menPiaoHechengPanel.gameObject.SetActive(false);
                m_equipHechengPanel.gameObject.SetActive(false);
                m_petEquipHechengPanel.gameObject.SetActive(false);
                m_JuHunPanel.SetActive(false);
                m_benYuanCompoundPanel.gameObject.SetActive(false);
                m_peishiCompoundPanel.gameObject.SetActive(true);
                //Init 
                var tttt6 = this.CheckAndAddComp<PeiShiCompoundPanel>(m_peishiCompoundPanel);
                tttt6.Init();
                m_jieYuanCompoundPanel.gameObject.SetActive(false);

                UIManager.AddCacheUIInfo((int)m_currentTabIndex);
                break;
            case TabType.JieYuanTab:
                m_normalCompoundPanel.gameObject.SetActive(false);
                m_menPiaoHechengPanel.gameObject.SetActive(false);
                m_equipHechengPanel.gameObject.SetActive(false);
                m_petEquipHechengPanel.gameObject.SetActive(false);
                m_JuHunPanel.SetActive(false);
                m_benYuanCompoundPanel.gameObject.SetActive(false);
                m_peishiCompoundPanel.gameObject.SetActive(false);
                m_jieYuanCompoundPanel.gameObject.SetActive(true);
                //Init 
                var tttt7 = this.CheckAndAddComp<JieYuanCompoundPanel>(m_jieYuanCompoundPanel);
                tttt7.Init();

                UIManager.AddCacheUIInfo((int)m_currentTabIndex);
                break;
        }
    }

    /// <summary>
    /// Switches only if the active tab page's name maps to a known tab. The check tests only
    /// validity, not which tab, so a valid name always leads to NormalTab.
    /// </summary>
    public void SwitchNormalTab() //普通合成
    {
        string tabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabName) == TabType.InvalidTab)
        {
            Debug.LogError("DiamondCompoundPanel : SwitchNormalTab () is error TabType .");
            return;
        }

        SetActiveContentTab(TabType.NormalTab);
    }

    public void SwitchMenPiaoTab() //门票合成
    {
        string tabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabName) == TabType.InvalidTab)
        {
            Debug.LogError("DiamondCompoundPanel : SwitchMenPiaoTab () is error TabType .");
            return;
        }

        SetActiveContentTab(TabType.MenPiaoTab);
    }

    public void SwitchEquipTab() //装备合成
    {
        string tabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabName) == TabType.InvalidTab)
        {
            Debug.LogError("DiamondCompoundPanel : SwitchEquipTab () is error TabType .");
            return;
        }

        SetActiveContentTab(TabType.RoleEquipTab);
    }

    /// <summary>
    /// Unlike most handlers, switches without checking the active tab page's name.
    /// </summary>
    public void SwitchJuHunTab() //聚魂合成
    {   
        SetActiveContentTab(TabType.JuHunTab);
    }

    /// <summary>
    /// Switches without checking the active tab page's name.
    /// </summary>
    public void SwitchPetEquipTab()
    {
        SetActiveContentTab(TabType.PetEquipTab);
    }

    public void SwitchBenYuanTab()
    {
        string tabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabName) == TabType.InvalidTab)
        {
            Debug.LogError("DiamondCompoundPanel : SwitchBenYuanTab () is error TabType .");
            return;
        }
        SetActiveContentTab(TabType.BenYuanTab);
    }


    public void SwitchPeiShiTab()
    {
        string tabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabName) == TabType.InvalidTab)
        {
            Debug.LogError("DiamondCompoundPanel : SwitchPeiShiTab () is error TabType .");
            return;
        }
        SetActiveContentTab(TabType.PeiShiTab);
    }

    public void SwitchJieYuanTab()
    {
        string tabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabName) == TabType.InvalidTab)
        {
            Debug.LogError("DiamondCompoundPanel : SwitchPeiShiTab () is error TabType .");
            return;
        }
        SetActiveContentTab(TabType.JieYuanTab);
    }


    /// <summary>
    /// Maps tab object names to TabType; any other string, including null, matches no case and
    /// gives InvalidTab.
    /// </summary>
    TabType GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "MenPiaoTab":
                return TabType.MenPiaoTab;

            case "NormalTab":
                return TabType.NormalTab;

            case "RoleEquipTab":
                return TabType.RoleEquipTab;

            case "JuHunTab":
                return TabType.JuHunTab;
            case "PetEquipTab":
                return TabType.PetEquipTab;

            case "BenYuanTab":
                return TabType.BenYuanTab;

            case "PeiShiTab":
                return TabType.PeiShiTab;
            case "JieYuanTab":
                return TabType.JieYuanTab;
        }
        return TabType.InvalidTab;
    }

    /// <summary>
    /// Shows or hides the red-point object from attribute index 10.
    /// </summary>
    void ShowWingRedPoint(bool isShow)
    {
        m_redPoint.SetActive(isShow);
    }

    /// <summary>
    /// Events carry a root object name; only a match with this window adds the tab-command
    /// listener, so enable events from other windows are ignored.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<int>(EEventType.E_Task_UI_CommandSwitchTab, SwitchTab);
    }

    /// <summary>
    /// Removes the tab-command listener only when the event names this window's root.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.E_Task_UI_CommandSwitchTab, SwitchTab);
    }

    #region New v1.5
    /// <summary>
    /// Removes the tab-command listener first, then the two enable and disable listeners that Awake
    /// registered.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.E_OnParentObjEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.E_OnParentObjDisable, HandleOnDisable);
    }
    #endregion

    /// <summary>
    /// Values 0 to 7 are what SwitchTab and the UIManager cache carry; the member names also serve
    /// as tab object names for RightTabBtns and GetTabType.
    /// </summary>
    public   enum TabType
    {
        InvalidTab = -1,
        MenPiaoTab = 0,
        NormalTab,
        RoleEquipTab,
        JuHunTab,
        PetEquipTab,
        BenYuanTab,
        PeiShiTab,
        JieYuanTab
    }
}
