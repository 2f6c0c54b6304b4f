/// <summary>
/// Drives a tabbed window by showing one of its five panel objects at a time from the right-hand
/// tab buttons, and keeps the tab alert markers current. Awake binds inspector references and
/// button callbacks, then listens for show/hide events 1311 and 1312. It also calls HandleOnEnable
/// and Start itself, so the open-window handlers are live and a cached tab is restored on first
/// open. Every tab change goes through SetActiveContentTab, which shows one panel, hides the rest,
/// initializes the shown one and caches its index with UIManager. Update rechecks the info tab
/// alert each frame, while the bless and member markers refresh on events.
/// </summary>
public class GuildChooseTabUI : ComponentBase {
    /// <summary>
    /// Tab page whose current active page name every Switch*Tab method checks with GetTabType
    /// before acting.
    /// </summary>
    private UIAttributePage RightTabAttributePage;
    private UnityEngine.GameObject InfoTab;
    private UnityEngine.GameObject MemberTab;
    /// <summary>
    /// Not set by InitInspector, which is why SetActiveTabBGByCallBack null-checks it before use.
    /// </summary>
    private UnityEngine.GameObject TeamTab;
    private UnityEngine.GameObject WelfareTab;
    private UnityEngine.GameObject ActivityTab;
    /// <summary>
    /// Recomputed every frame by CheckInfoTabAlert: turned off, then back on if any of four alert
    /// sources reports something.
    /// </summary>
    private UnityEngine.GameObject m_InfoTabAlert;
    /// <summary>
    /// Set by CheckBlessTabAlert in Awake, and again whenever event 288 fires while the window is
    /// enabled.
    /// </summary>
    private UnityEngine.GameObject m_BlessTabAlert;
    /// <summary>
    /// Follows the member-alert flag, but only for players whose GuildPosition is below 3.
    /// </summary>
    private UnityEngine.GameObject m_MemberWarning;
    private UnityEngine.GameObject m_GroupWarning;
    private UnityEngine.GameObject m_GuildPanels;
    /// <summary>
    /// Tab button column; SwitchRightTabBtns hides it by moving it 1000 units up rather than
    /// deactivating it.
    /// </summary>
    private UnityEngine.GameObject m_RightTabBtns;
    private UnityEngine.GameObject m_GuildInfoPanel;
    private UnityEngine.GameObject m_GuildMemberPanel;
    private UnityEngine.GameObject m_GuildBattlePanel;
    private UnityEngine.GameObject m_GuildActivityPanel;
    private UnityEngine.GameObject m_GuildBlessPanel;
    private int[] m_panelArr;
    /// <summary>
    /// Number of tab types, 0 through 5, as mapped by GetTabType.
    /// </summary>
    private int MAX_TAB_COUNT;
    /// <summary>
    /// Last type passed to SetActiveContentTab, stored after the panels are switched even when no
    /// case matched.
    /// </summary>
    private Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType m_currentTabIndex;
    /// <summary>
    /// Online icon sprite names indexed by GetMenPaiIconName; static, so shared by all instances
    /// and refilled by each instance's InitVariables.
    /// </summary>
    private static string[] MenPaiSprite;
    private static string[] MenPaiUnOnlineSprite;
    /// <summary>
    /// Runs first in Awake, before anything reads MAX_TAB_COUNT or the static sprite arrays.
    /// </summary>
    private void InitVariables() {
        m_panelArr = new int[MAX_TAB_COUNT];
        MAX_TAB_COUNT = 6;
        MenPaiSprite = new string[]{"role_01", "role_02", "role_03", "role_04"};
        MenPaiUnOnlineSprite = new string[]{"role_01_outl", "role_02_outl", "role_03_outl", "role_04_outl"};
    }
    /// <summary>
    /// Game objects 0 to 14 and buttons 0 to 5 are read by fixed index, so the attribute list order
    /// in the inspector must match these assignments or fields bind to the wrong objects.
    /// </summary>
    private void InitInspector() {
        AttributeList g = GetAttrList();
        System.Collections.Generic.List<UnityEngine.GameObject> a = g.m_lstGameObj;
        System.Collections.Generic.List<UIButton> b = g.m_lstUIButton;
        _ = g.m_lstLabel;
        _ = g.m_lstSprite;
        _ = g.m_lstTexture;
        // Element 0 carries the tab page component; the tab objects themselves follow at 1 to 4.
        RightTabAttributePage = a[0].GetComponent<UIAttributePage>();
        InfoTab = a[1];
        MemberTab = a[2];
        WelfareTab = a[3];
        ActivityTab = a[4];
        m_InfoTabAlert = a[5];
        m_BlessTabAlert = a[6];
        m_MemberWarning = a[7];
        m_GuildPanels = a[8];
        m_RightTabBtns = a[9];
        m_GuildInfoPanel = a[10];
        m_GuildMemberPanel = a[11];
        m_GuildBattlePanel = a[12];
        m_GuildActivityPanel = a[13];
        m_GuildBlessPanel = a[14];
        // Button 0 closes through its plain UIButton; buttons 1 to 5 route through the ProUIButton
        // on the same object.
        b[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(CloseBtnOnClick)));
        b[1].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SwitchInfoTab)));
        b[2].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SwitchMemberTab)));
        b[3].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SwitchWelfareTab)));
        b[4].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SwitchActivityTab)));
        b[5].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SwitchBlessTab)));
        // Attaches the panel logic components up front with the false flag; SetActiveContentTab
        // later fetches them with true.
        CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, false, null);
        CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, false, null);
        CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, false, null);
        CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, false, null);
        CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, false, null);
    }
    /// <summary>
    /// Order matters: widgets must be bound before CheckBlessTabAlert touches m_BlessTabAlert, and
    /// HandleOnEnable gets this root's name so its handlers exist before Start restores a tab.
    /// Events 1311 and 1312 then add or drop those handlers each time a root is shown or hidden,
    /// and Dispose removes both listeners.
    /// </summary>
    public override void Awake() {
        InitVariables();
        InitInspector();
        CheckBlessTabAlert();
        HandleOnEnable(((UnityEngine.Object)rootObj).name);
        Start();
        CEventManager.Instance.RegisterEvent<string>((EEventType)1311, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>((EEventType)1312, new MyEventHandler<string>(HandleOnDisable));
    }
    /// <summary>
    /// Called from Awake; restores the cached tab or falls back to tab 0, then refreshes the member
    /// warning.
    /// </summary>
    private void Start() {
        int a = UIManager.GetCacheUIInfo();
        // A non-negative cached value is the tab to reopen; for example 1 shows the member panel
        // and replays a click on MemberTab's InactiveBtn so the tab highlight matches.
        if (a >= 0) {
            SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)a);
            SetActiveTabBGByCallBack(a);
            // Only for cached tab 2 with a cached clicked equip: that value goes out on event 283
            // with -1 in the long slot, the event SwitchAppointToTeamPanel fires with a group and
            // member guid; otherwise event 284 fires.
            if (UIManager.ContanisCacheClickedEquip() && a == 2) {
                int b = (int)UIManager.GetCacheClickedEquip();
                CEventManager.Instance.FireEvent<int, long>((EEventType)283, b, -1L);
            } else {
                CEventManager.Instance.FireEvent((EEventType)284);
            }
        } else {
            SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)0);
        }
        SetWarningSprite();
    }
    /// <summary>
    /// Each Update runs FixedUpdate, so the info tab alert check runs once per frame.
    /// </summary>
    public override void Update() {
        FixedUpdate();
    }
    private void FixedUpdate() {
        CheckInfoTabAlert();
    }
    public void UpdateWelfareRed() {
    }
    /// <summary>
    /// Finds the tab object's InactiveBtn child and invokes its onClickObj, mimicking a tap so the
    /// button visuals follow a tab chosen by code. Indexes 0, 1, 3 and 4 use the Info, Member,
    /// Welfare and Activity tab objects; 5 and any other value leave a null, so nothing is invoked.
    /// </summary>
    private void SetActiveTabBGByCallBack(int tabIndex) {
        ProUIButton a = null;
        switch (tabIndex) {
        case 0:
            a = InfoTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            break;
        case 1:
            a = MemberTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            break;
        case 2:
            // TeamTab may be null, in which case index 2 does nothing.
            if ((UnityEngine.Object)TeamTab != (UnityEngine.Object)null) {
                a = TeamTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            }
            break;
        case 3:
            a = WelfareTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            break;
        case 4:
            a = ActivityTab.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            break;
        }
        if ((UnityEngine.Object)a != (UnityEngine.Object)null) {
            a.onClickObj.Invoke(a);
        }
    }
    /// <summary>
    /// Also registered for event 280 while the window is enabled, so other code can close the
    /// window through the event manager.
    /// </summary>
    public void CloseBtnOnClick() {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
        UIManager.CloseUI(100, false, false, null, new object[0]);
    }
    /// <summary>
    /// For the chosen type it activates exactly one panel GameObject and calls SetRootObjActive on
    /// all five panel components, true only for that one. It then runs ProcessInit on that panel
    /// and caches the type with UIManager.AddCacheUIInfo. Type 3 shows m_GuildBattlePanel; type 2
    /// and unknown values match no case, so only the bless flag and m_currentTabIndex change.
    /// </summary>
    private void SetActiveContentTab(Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType tabIndex) {
        // The player-data flag is true only while type 5 is shown, and any other switch clears it.
        if (tabIndex == (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)5) {
            GameManager.gameManager.PlayerDataPool.bIsGuildBlessTab = true;
        } else {
            GameManager.gameManager.PlayerDataPool.bIsGuildBlessTab = false;
        }
        switch (tabIndex) {
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)0:
            m_GuildInfoPanel.SetActive(true);
            m_GuildMemberPanel.SetActive(false);
            m_GuildBattlePanel.SetActive(false);
            m_GuildActivityPanel.SetActive(false);
            m_GuildBlessPanel.SetActive(false);
            // Both the GameObjects and the components are toggled; a new panel needs a line in
            // each group of every case.
            this.CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(true);
            this.CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            // ProcessInit runs on every switch to this tab, not only the first, so the panel
            // reinitializes each time it is shown.
            this.CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            UIManager.AddCacheUIInfo(0);
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)1:
            m_GuildInfoPanel.SetActive(false);
            m_GuildMemberPanel.SetActive(true);
            m_GuildBattlePanel.SetActive(false);
            m_GuildActivityPanel.SetActive(false);
            m_GuildBlessPanel.SetActive(false);
            this.CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(true);
            this.CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            UIManager.AddCacheUIInfo(1);
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)3:
            m_GuildInfoPanel.SetActive(false);
            m_GuildMemberPanel.SetActive(false);
            m_GuildBattlePanel.SetActive(true);
            m_GuildActivityPanel.SetActive(false);
            m_GuildBlessPanel.SetActive(false);
            this.CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, true, (UnityEngine.GameObject)null).SetRootObjActive(true);
            this.CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            UIManager.AddCacheUIInfo(3);
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)4:
            m_GuildInfoPanel.SetActive(false);
            m_GuildMemberPanel.SetActive(false);
            m_GuildBattlePanel.SetActive(false);
            m_GuildActivityPanel.SetActive(true);
            m_GuildBlessPanel.SetActive(false);
            this.CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(true);
            this.CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            UIManager.AddCacheUIInfo(4);
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)5:
            m_GuildInfoPanel.SetActive(false);
            m_GuildMemberPanel.SetActive(false);
            m_GuildBattlePanel.SetActive(false);
            m_GuildActivityPanel.SetActive(false);
            m_GuildBlessPanel.SetActive(true);
            this.CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(false);
            this.CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(true);
            this.CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            UIManager.AddCacheUIInfo(5);
            break;
        }
        m_currentTabIndex = tabIndex;
    }
    /// <summary>
    /// Toggles one panel component through SetRootObjActive, leaving the others and the GameObjects
    /// untouched, and runs ProcessInit only when turning it on. Type 2 and unknown types do
    /// nothing. Unlike SetActiveContentTab it neither caches the tab nor updates the bless flag.
    /// </summary>
    private void SetActiveState(Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType tabIndex, bool bState) {
        switch (tabIndex) {
        default:
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)0:
            this.CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(bState);
            if (bState) {
                this.CheckAndAddComp<GuildInfoPanel>(m_GuildInfoPanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            }
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)1:
            this.CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(bState);
            if (bState) {
                this.CheckAndAddComp<GuildMemberPanel>(m_GuildMemberPanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            }
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)3:
            this.CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, true, (UnityEngine.GameObject)null).SetRootObjActive(bState);
            if (bState) {
                this.CheckAndAddComp<GuildBattlePanelLogic>(m_GuildBattlePanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            }
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)4:
            this.CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(bState);
            if (bState) {
                this.CheckAndAddComp<GuildActivityPanel>(m_GuildActivityPanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            }
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)5:
            this.CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, true, (UnityEngine.GameObject)null).SetRootObjActive(bState);
            if (bState) {
                this.CheckAndAddComp<GuildBlessPanel>(m_GuildBlessPanel, true, (UnityEngine.GameObject)null).ProcessInit(null);
            }
            break;
        case (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)2:
            break;
        }
    }
    /// <summary>
    /// Callback of tab button 1. The guard tests the name of the tab page's current active page,
    /// not the target tab; if GetTabType does not know that name, the switch is logged and skipped.
    /// </summary>
    public void SwitchInfoTab() {
        string a = ((UnityEngine.Object)((UnityEngine.Component)RightTabAttributePage.curActivePage).gameObject).name;
        if ((int)GetTabType(a) == -1) {
            UnityEngine.Debug.LogError((object)"GuildPanel : SwitchInfoTab () is error TabType .");
            return;
        }
        SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)0);
    }
    /// <summary>
    /// Same guard, then shows type 1 and fires event 284, which Start also fires when no clicked
    /// equip is cached.
    /// </summary>
    public void SwitchMemberTab() {
        string a = ((UnityEngine.Object)((UnityEngine.Component)RightTabAttributePage.curActivePage).gameObject).name;
        if ((int)GetTabType(a) == -1) {
            UnityEngine.Debug.LogError((object)"GuildPanel : SwitchMemberTab () is error TabType .");
            return;
        }
        SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)1);
        CEventManager.Instance.FireEvent((EEventType)284);
    }
    /// <summary>
    /// No button in InitInspector calls this; type 2 has no panel case in SetActiveContentTab, so
    /// only the bless flag and current index change before event 284 fires.
    /// </summary>
    public void SwitchTeamTab() {
        string a = ((UnityEngine.Object)((UnityEngine.Component)RightTabAttributePage.curActivePage).gameObject).name;
        if ((int)GetTabType(a) == -1) {
            UnityEngine.Debug.LogError((object)"GuildPanel : SwitchTeamTab () is error TabType .");
            return;
        }
        SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)2);
        CEventManager.Instance.FireEvent((EEventType)284);
    }
    /// <summary>
    /// Tab button 3 and event 642 both land here; type 3 shows m_GuildBattlePanel.
    /// </summary>
    public void SwitchWelfareTab() {
        string a = ((UnityEngine.Object)((UnityEngine.Component)RightTabAttributePage.curActivePage).gameObject).name;
        if ((int)GetTabType(a) == -1) {
            UnityEngine.Debug.LogError((object)"GuildPanel : SwitchWelfareTab () is error TabType .");
            return;
        }
        SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)3);
    }
    /// <summary>
    /// Tab button 4; type 4 shows m_GuildActivityPanel.
    /// </summary>
    public void SwitchActivityTab() {
        string a = ((UnityEngine.Object)((UnityEngine.Component)RightTabAttributePage.curActivePage).gameObject).name;
        if ((int)GetTabType(a) == -1) {
            UnityEngine.Debug.LogError((object)"GuildPanel : SwitchActivityTab () is error TabType .");
            return;
        }
        SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)4);
    }
    /// <summary>
    /// Tab button 5; type 5 shows m_GuildBlessPanel and sets the bless flag.
    /// </summary>
    public void SwitchBlessTab() {
        string a = ((UnityEngine.Object)((UnityEngine.Component)RightTabAttributePage.curActivePage).gameObject).name;
        if ((int)GetTabType(a) == -1) {
            UnityEngine.Debug.LogError((object)"GuildPanel : SwitchBlessTab () is error TabType .");
            return;
        }
        SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)5);
    }
    /// <summary>
    /// Maps a tab object name to its type; for example "WelfareTab" gives 3. Any other string, null
    /// included, gives -1 through an unchecked cast, which the Switch*Tab guards treat as failure.
    /// Names must match the tab objects exactly, case included.
    /// </summary>
    private Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType GetTabType(string tab_Name) {
        switch (tab_Name) {
        case "InfoTab":
            return (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)0;
        case "MemberTab":
            return (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)1;
        case "TeamTab":
            return (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)2;
        case "WelfareTab":
            return (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)3;
        case "ActivityTab":
            return (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)4;
        case "BlessTab":
            return (Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)5;
        default:
            return unchecked((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)(-1));
        }
    }
    /// <summary>
    /// Handler for UIGuild_ChangeTabType. Example: (1, 7, 900) shows the member panel, replays the
    /// MemberTab click and fires event 283 with 7 and 900. The index is cast without a range check,
    /// so values with no case (2, or outside 0 to 5) show no panel, though event 283 still fires.
    /// </summary>
    private void SwitchAppointToTeamPanel(int tabIndex, int GroupId, long menberGuid) {
        SetActiveContentTab((Games.GlobeDefine.GameDefine_Globe.GuildPanelTabType)tabIndex);
        SetActiveTabBGByCallBack(tabIndex);
        CEventManager.Instance.FireEvent<int, long>((EEventType)283, GroupId, menberGuid);
    }
    /// <summary>
    /// Builds a border sprite name for qualities 1 to 6; for example 4 gives "common_border_4".
    /// Zero, negatives and 7 or more give an empty string.
    /// </summary>
    public static string GetItemQualityContent(int nQuality) {
        string a = string.Empty;
        if (nQuality > 0 && nQuality < 7) {
            a = "common_border_" + nQuality;
        }
        return a;
    }
    /// <summary>
    /// The index is MenPai / 10 - 1 with integer division, so 10 to 19 map to 0 and 40 to 49 to 3.
    /// For example 23 gives "role_02" online and "role_02_outl" offline. Values below 10 or from 50
    /// up return null.
    /// </summary>
    public static string GetMenPaiIconName(int MenPai, bool isOnline) {
        string a = null;
        int b = MenPai / 10 - 1;
        if (isOnline) {
            if (b >= 0 & b < 4) {
                a = MenPaiSprite[b];
            }
        } else if (b >= 0 & b < 4) {
            a = MenPaiUnOnlineSprite[b];
        }
        return a;
    }
    /// <summary>
    /// Also runs on event 333. Players with GuildPosition 3 or higher skip the update, so the
    /// marker keeps whatever state it had.
    /// </summary>
    public void SetWarningSprite() {
        if (GameManager.Instance.PlayerDataPool.GuildPosition < 3) {
            m_MemberWarning.gameObject.SetActive(GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert);
        }
    }
    /// <summary>
    /// Cleared first so a stale marker does not survive, then shown only when GuildBlessPanel
    /// reports an alert.
    /// </summary>
    private void CheckBlessTabAlert() {
        m_BlessTabAlert.SetActive(false);
        if (GuildBlessPanel.CheckGuildBlessAlert()) {
            m_BlessTabAlert.SetActive(true);
        }
    }
    /// <summary>
    /// Called every frame. The marker is turned off, then turned on if any check fires; each check
    /// only turns it on, so their order does not matter.
    /// </summary>
    private void CheckInfoTabAlert() {
        m_InfoTabAlert.SetActive(false);
        // Compares the stored mission value with what CheckRefreshTime returns for it; any
        // difference turns the alert on.
        int b = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)456);
        int a = Shark.TimeCheckHelp.CheckRefreshTime(b, (Shark.ERefreshType)0);
        if (b != a) {
            m_InfoTabAlert.SetActive(true);
        }
        if (GuildLuckyPacketUI.CheckGuildLuckyPacketAlert()) {
            m_InfoTabAlert.SetActive(true);
        }
        if (GuildFormationUpgradeUI.CheckGuildFormationAlert()) {
            m_InfoTabAlert.SetActive(true);
        }
        if (GuildBossUI.CheckGuildDonationAlert()) {
            m_InfoTabAlert.SetActive(true);
        }
    }
    /// <summary>
    /// Moves the column rather than deactivating it: y 0 shows it in place, y 1000 moves it 1000
    /// units up, and x stays 415 either way.
    /// </summary>
    public void SwitchRightTabBtns(bool show) {
        if (show) {
            m_RightTabBtns.transform.localPosition = new UnityEngine.Vector3(415f, 0f, 0f);
            return;
        }
        m_RightTabBtns.transform.localPosition = new UnityEngine.Vector3(415f, 1000f, 0f);
    }
    /// <summary>
    /// Acts only when the event names this window's root object, since events 1311 and 1312 carry a
    /// name. Registers the handlers that should exist only while the window is open;
    /// HandleOnDisable must remove the same seven pairs.
    /// </summary>
    private void HandleOnEnable(string str) {
        if (!IsEqualObjName(str)) {
            return;
        }
        CEventManager.Instance.RegisterEvent((EEventType)280, new MyEventHandler(CloseBtnOnClick));
        CEventManager.Instance.RegisterEvent((EEventType)333, new MyEventHandler(SetWarningSprite));
        CEventManager.Instance.RegisterEvent<int, int, long>(EEventType.UIGuild_ChangeTabType, new MyEventHandler<int, int, long>(SwitchAppointToTeamPanel));
        CEventManager.Instance.RegisterEvent<bool>((EEventType)281, new MyEventHandler<bool>(SwitchRightTabBtns));
        CEventManager.Instance.RegisterEvent<int>((EEventType)643, new MyEventHandler<int>(SetActiveTabBGByCallBack));
        CEventManager.Instance.RegisterEvent((EEventType)642, new MyEventHandler(SwitchWelfareTab));
        CEventManager.Instance.RegisterEvent((EEventType)288, new MyEventHandler(CheckBlessTabAlert));
    }
    /// <summary>
    /// Mirror of HandleOnEnable; every event and handler added there must be removed here too, or
    /// the handler stays registered after the window is hidden.
    /// </summary>
    private void HandleOnDisable(string str) {
        if (!IsEqualObjName(str)) {
            return;
        }
        CEventManager.Instance.UnRegisterEvent((EEventType)280, new MyEventHandler(CloseBtnOnClick));
        CEventManager.Instance.UnRegisterEvent((EEventType)333, new MyEventHandler(SetWarningSprite));
        CEventManager.Instance.UnRegisterEvent<int, int, long>(EEventType.UIGuild_ChangeTabType, new MyEventHandler<int, int, long>(SwitchAppointToTeamPanel));
        CEventManager.Instance.UnRegisterEvent<bool>((EEventType)281, new MyEventHandler<bool>(SwitchRightTabBtns));
        CEventManager.Instance.UnRegisterEvent<int>((EEventType)643, new MyEventHandler<int>(SetActiveTabBGByCallBack));
        CEventManager.Instance.UnRegisterEvent((EEventType)642, new MyEventHandler(SwitchWelfareTab));
        CEventManager.Instance.UnRegisterEvent((EEventType)288, new MyEventHandler(CheckBlessTabAlert));
    }
    /// <summary>
    /// Drops the open-window handlers first, then the show/hide listeners that Awake added.
    /// </summary>
    public override void Dispose() {
        HandleOnDisable(((UnityEngine.Object)rootObj).name);
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)1311, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)1312, new MyEventHandler<string>(HandleOnDisable));
    }
}
