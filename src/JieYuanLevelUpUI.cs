/*
 * Drives a upgrade panel with one list entry per equipped item, shown by component slot, plus a
 * detail area for the selected entry. A click on an entry fills the detail labels from the current
 * and next level-up rows and resets the experience bar. A level-up request goes to the server, and
 * the matching reply updates the panel and starts a per-frame bar animation. When that animation
 * reaches the new experience value, the bar is resynced from stored data and, in auto mode, the
 * next request is sent. All item state is read from the player's JieYuanData, and level rows are
 * looked up by component * 1000 + level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class JieYuanLevelUpUI : ComponentBase
{
    /*============================================Var============================================*/
    //UniWidget
    private UIGrid m_Grid;
    //JieYuanItemControl
    JieYuanItemCtrl m_ItemCtrl;
    //UIProgreeBar
    private UIProgressBar m_ProgressBar;
    //ScrollView
    private UIScrollView m_ScrollView;
    //Label
    private UILabel m_InfoLabel;
    //GameObject
    private GameObject m_NoEquipLabel;
    private GameObject m_AttrPanel;
    private GameObject m_RedPoint;
    private GameObject m_ListUnit;
    private GameObject m_LevelArrow;
    private GameObject m_ActiveLevelUpBtn;
    private GameObject m_UnActiveLevelUpBtn;
    private GameObject m_AutoLevelUpStartBtn;
    private GameObject m_AutoLevelUpStopBtn;
    //EffectPoint-GameObject
    private GameObject m_BtnEffectPoint;
    private GameObject m_LevelUpSuccessEffectPoint;
    private GameObject m_LevelEffectPoint;
    private GameObject[] m_AttrEffectPoints;
    private GameObject[] m_ArrowGo;
    private GameObject[] m_AttrListGo;
    private GameObject m_ItemIconEffectPoint;
    private GameObject m_ExpBarEffectPoint;
    //JieYuanExpPrefab
    private GameObject m_JieYuanExpPrefab;
    private Transform m_JieYuanExpEffectRoot;
    //Label
    private UILabel m_CostLabel, m_LevelBefore, m_LevelAfter, m_Exp;
    private UILabel[] m_AttrBefore;
    private UILabel[] m_AttrAfter;
    private UILabel[] m_AttrNameList;
    //Button
    private UIButton m_LevelUpBtn;
    private UIButton m_AutoLevelUpBtn;
    //UISprite
    private UISprite m_JieYuanCurExp;
    //var
    private bool bIsAuto;
    /// <summary>
    /// List index of the entry drawn as selected, or -1 when none is, so OnItemClick can toggle the
    /// old entry's state before marking the new one.
    /// </summary>
    private int m_LastIndex;
    /// <summary>
    /// Index into m_UnitList of the shown entry, also used to refresh the panel when a reply
    /// arrives.
    /// </summary>
    private int CurId;
    /// <summary>
    /// Component slot of the shown item; replies for any other component are ignored.
    /// </summary>
    private int CurComponent;
    private SMDJieYuanItemUnit CurItem;
    /// <summary>
    /// Both lists are indexed by component - 1 and start as copies of StrengthenLevel. NewLevelList
    /// takes the level from each reply, and OldLevelList catches up when the level-up effect plays,
    /// so a gap between them means the effect is still owed.
    /// </summary>
    private List<int> OldLevelList;
    private List<int> NewLevelList;
    private List<JieYuanLevelUpUnit> m_UnitList;
    /// <summary>
    /// Maps a component to the first list clone created for it, so a component number can be turned
    /// into a click on its entry.
    /// </summary>
    private Dictionary<int, GameObject> m_ComponentDic;
    /*============================================Effect============================================*/
    private string m_EffectName1;
    private string m_EffectName2;
    private string m_EffectName3;
    private string m_ExpBarEffectName;
    /*============================================ExpBar==========================================*/
    private int m_OldExp;
    /// <summary>
    /// Animation targets: the "Old" fields hold the values being drawn and move toward the "Now"
    /// fields from the latest reply; -1 means not yet set.
    /// </summary>
    private int m_NowExp;
    private int m_OldNeedExp;
    private int m_NeedExp;
    private int m_OldLevel;
    private int m_NowLevel;
    /// <summary>
    /// Bar fill rate in experience points per second, later set to three times the level's
    /// requirement so a full bar takes about a third of a second.
    /// </summary>
    private float m_Speed;
    /// <summary>
    /// Turned on after a reply for the shown component; while on, Update animates the bar, and
    /// UpdateJieYuanData turns it off again.
    /// </summary>
    private bool ShowExpProgress;
    private GameObject m_JieYuanExpEffect;
    /*============================================Function============================================*/
    private void InitVariables()
    {
        // Every three-slot array is sized here, before InitInspector fills them; InitInspector
        // walks these lengths to compute its list offsets.
        m_AttrEffectPoints = new GameObject[3];
        m_ArrowGo = new GameObject[3];
        m_AttrListGo = new GameObject[3];
        m_AttrBefore = new UILabel[3];
        m_AttrAfter = new UILabel[3];
        m_AttrNameList = new UILabel[3];
        m_LastIndex = -1;
        CurId = -1;
        CurComponent = -1;
        OldLevelList = new List<int>();
        NewLevelList = new List<int>();
        m_UnitList = new List<JieYuanLevelUpUnit>();
        m_ComponentDic = new Dictionary<int, GameObject>();
        m_EffectName1 = "BG_UI_jinengshengji_anniu";
        m_EffectName2 = "BG_ui_benyuan_shuxingtisheng_01";
        m_EffectName3 = "BG_UI_JieYuan_Up_01";
        m_ExpBarEffectName = "BG_UI_JieYuan_Up_jindutiao_01";
        m_OldExp = -1;
        m_NowExp = -1;
        m_OldNeedExp = -1;
        m_NeedExp = -1;
        m_OldLevel = -1;
        m_NowLevel = -1;
        m_Speed = 1000;
    }

    /// <summary>
    /// Binds widgets by fixed position in the inspector lists, so the prefab's list order must
    /// match. Labels 0-4 are single labels, 5-7 are values before, 8-10 values after and 11-13
    /// attribute names. Objects 0-15 are single items, 16-18 attribute effect points, 19-21 arrows,
    /// 22-24 attribute rows, then 25 the icon effect point, 26 the bar effect point, 27 the prefab
    /// and 28 its parent. Buttons 0-3 are level-up, auto start, auto stop and close.
    /// </summary>
    private void InitInspector()//初始化
    {
        AttributeList attrList = GetAttrList();
        var gameObjects = attrList.m_lstGameObj;
        var labels = attrList.m_lstLabel;
        var progressBars = attrList.m_lstSprite;
        var uiButtons = attrList.m_lstUIButton;
        m_LevelUpBtn = uiButtons[0];
        m_AutoLevelUpBtn = uiButtons[1];
        uiButtons[0].onClick.Add(new EventDelegate(OnLevelUpBtnClick));
        uiButtons[1].onClick.Add(new EventDelegate(OnStartAutoLevelUpBtnClick));
        uiButtons[2].onClick.Add(new EventDelegate(OnStopAutoLevelUpBtnClick));
        uiButtons[3].onClick.Add(new EventDelegate(OnCloseBtnClick));

        // Each later group's start index is the sum of the lengths before it; for example, the
        // first "after" label is 5 + 3 = 8.
        m_InfoLabel = labels[0];
        m_CostLabel = labels[1];
        m_LevelBefore = labels[2];
        m_LevelAfter = labels[3];
        m_Exp = labels[4];
        for (int i = 0; i < m_AttrBefore.Length; i++)
        {
            m_AttrBefore[i] = labels[i + 5];
        }
        for (int i = 0; i < m_AttrAfter.Length; i++)
        {
            m_AttrAfter[i] = labels[i + 5 + m_AttrBefore.Length];
        }
        for (int i = 0; i < m_AttrNameList.Length; i++)
        {
            m_AttrNameList[i] = labels[i + 5 + m_AttrBefore.Length + m_AttrAfter.Length];
        }

        /*============================================WidGet============================================*/
        m_Grid = gameObjects[0].GetComponent<UIGrid>();
        // The item display is added or fetched on object 1 and passed itself as its own click
        // target.
        m_ItemCtrl = CheckAndAddComp<JieYuanItemCtrl>(gameObjects[1], true);
        m_ItemCtrl.SetBtnOnClick(m_ItemCtrl);
        m_ProgressBar = gameObjects[2].GetComponent<UIProgressBar>();
        m_ScrollView = gameObjects[3].GetComponent<UIScrollView>();
        /*============================================GameObject============================================*/
        m_NoEquipLabel = gameObjects[4];
        m_AttrPanel = gameObjects[5];
        m_RedPoint = gameObjects[6];
        m_ListUnit = gameObjects[7];
        m_LevelArrow = gameObjects[8];
        m_ActiveLevelUpBtn = gameObjects[9];
        m_UnActiveLevelUpBtn = gameObjects[10];
        m_AutoLevelUpStartBtn = gameObjects[11];
        m_AutoLevelUpStopBtn = gameObjects[12];

        /*============================================EffectGameObject============================================*/
        m_BtnEffectPoint = gameObjects[13];
        // The item icon, bar effect, prefab and root indexes below continue right after the three
        // arrays: 16 + 3 + 3 + 3 = 25 through 28.
        m_LevelUpSuccessEffectPoint = gameObjects[14];
        m_LevelEffectPoint = gameObjects[15];
        for (int i = 0; i < m_AttrEffectPoints.Length; i++)
        {
            m_AttrEffectPoints[i] = gameObjects[16 + i];
        }
        for (int i = 0; i < m_ArrowGo.Length; i++)
        {
            m_ArrowGo[i] = gameObjects[16 + m_AttrEffectPoints.Length + i];
        }
        for (int i = 0; i < m_AttrListGo.Length; i++)
        {
            m_AttrListGo[i] = gameObjects[16 + m_AttrEffectPoints.Length + m_ArrowGo.Length + i];
        }
        m_ItemIconEffectPoint = gameObjects[16 + m_AttrEffectPoints.Length + m_ArrowGo.Length + m_AttrListGo.Length];
        m_ExpBarEffectPoint = gameObjects[17 + m_AttrEffectPoints.Length + m_ArrowGo.Length + m_AttrListGo.Length];
        m_JieYuanExpPrefab = gameObjects[18 + m_AttrEffectPoints.Length + m_ArrowGo.Length + m_AttrListGo.Length];
        m_JieYuanExpEffectRoot = gameObjects[19 + m_AttrEffectPoints.Length + m_ArrowGo.Length + m_AttrListGo.Length].transform;
        /*============================================UIProgressBar============================================*/
        m_JieYuanCurExp = progressBars[0];
    }//初始化

    /// <summary>
    /// The order matters: InitVariables creates the arrays and lists, InitInspector fills them, and
    /// Init then uses the bound widgets.
    /// </summary>
    public override void Awake()//唤醒
    {
        InitVariables();
        InitInspector();
        Init();
        //对于主UI作为子UI弹出时的事件执行，需手动触发
        HandleOnEnable(rootObj.name);
        // Start is called here directly, so the list is built during Awake.
        Start();
        // These handlers stay registered for the life of the component; Dispose removes them.
        CEventManager.Instance.RegisterEvent<string>(EEventType.OpenUISuccess, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CloseUISuccess, HandleOnDisable);
    }

    void Start()
    {
        InitContent();
    }

    /// <summary>
    /// Subscribes to level-up replies only when the opened UI's name matches this one, so replies
    /// are handled only while the panel is open.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<GC_JieYuanLevelUp_Ret>(EEventType.GC_JieYuanLevelUp_Ret, OnLevelUpSuccess);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<GC_JieYuanLevelUp_Ret>(EEventType.GC_JieYuanLevelUp_Ret, OnLevelUpSuccess);
    }

    /// <summary>
    /// Runs the bar animation each frame; it returns at once unless ShowExpProgress is on.
    /// </summary>
    public override void Update()
    {
        UpdateExpBarEffect();
    }

    /// <summary>
    /// Drops the reply subscription as if the panel had closed, then removes the open and close
    /// handlers added in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OpenUISuccess, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CloseUISuccess, HandleOnDisable);
    }

    /// <summary>
    /// Sets the panel to its idle state: the "after" column, arrows and attribute rows are hidden,
    /// and the manual and auto-start buttons are shown.
    /// </summary>
    private void Init()
    {
        m_LevelAfter.gameObject.SetActive(false);
        m_LevelArrow.SetActive(false);
        for (int i = 0; i < m_AttrListGo.Length; i++)
        {
            m_AttrListGo[i].SetActive(false);
        }
        m_ArrowGo[0].SetActive(false);
        m_ArrowGo[1].SetActive(false);
        m_ArrowGo[2].SetActive(false);
        m_ActiveLevelUpBtn.SetActive(true);
        m_AutoLevelUpStartBtn.SetActive(true);
        m_UnActiveLevelUpBtn.SetActive(false);
        m_AutoLevelUpStopBtn.SetActive(false);
        // Both lists copy the same levels, so no level-up effect is owed until a reply raises
        // NewLevelList.
        OldLevelList.AddRange(JieYuanData.StrengthenLevel);
        NewLevelList.AddRange(JieYuanData.StrengthenLevel);
        m_InfoLabel.text = StrDictionary.GetClientDictionaryString("#{25503}");
        // The exp-bar effect is made once here, and later code only moves and shows or hides it.
        m_JieYuanExpEffect = UnityEngine.Object.Instantiate<GameObject>(m_JieYuanExpPrefab, m_JieYuanExpEffectRoot);
    }

    private void InitContent()
    {
        InitEquipList();
        UpdateRedPoint();
    }

    /// <summary>
    /// Fills the grid with one clone per sorted item, then selects an entry.
    /// </summary>
    private void InitEquipList()
    {
        // With no items, the panel shows only the empty-state label, disables both buttons, zeroes
        // the bar and returns before any lookup into m_ComponentDic.
        List<SMDJieYuanItemUnit> SortedList = GetSortedList();
        int nFirstComponent = 0;
        if (SortedList.Count == 0)
        {
            m_NoEquipLabel.SetActive(true);
            m_AttrPanel.SetActive(false);
            m_LevelUpBtn.isEnabled = false;
            m_AutoLevelUpBtn.isEnabled = false;
            m_RedPoint.SetActive(false);
            m_Exp.text = "0/0";
            m_ItemCtrl.rootObj.SetActive(false);
            m_ProgressBar.Set(0);
            m_JieYuanExpEffect.SetActive(false);
            return;
        }
        else
        {
            m_ItemCtrl.rootObj.SetActive(true);
            m_NoEquipLabel.SetActive(false);
            m_LevelUpBtn.isEnabled = true;
            m_AutoLevelUpBtn.isEnabled = true;
        }

        for (int i = 0; i < SortedList.Count; i++)
        {
            SMDJieYuanItemUnit CurUnit = SortedList[i];
            // Each clone is named by its list index, because OnItemClick parses the clicked
            // object's name back into an index into m_UnitList.
            GameObject clone = NGUITools.AddChild(m_Grid.gameObject, m_ListUnit);
            clone.name = i.ToString();
            JieYuanLevelUpUnit LevelUpUnit = CheckAndAddComp<JieYuanLevelUpUnit>(clone, true);

            if (LevelUpUnit != null)
            {
                Tab_JieYuanBase itab_JieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(CurUnit.Id);
                if (itab_JieYuanBase != null)
                {
                    // If two items share a component, the first clone keeps the dictionary slot.
                    if (!m_ComponentDic.ContainsKey(itab_JieYuanBase.Component))
                    {
                        m_ComponentDic.Add(itab_JieYuanBase.Component, clone);
                    }
                    LevelUpUnit.SetJieYuanLevelUpUnit(CurUnit);
                    m_UnitList.Add(LevelUpUnit);
                    // All entries share one click handler, which tells them apart by the object
                    // name.
                    UIEventListener.Get(clone).onClick = OnItemClick;
                    if (i == 0)
                    {
                        nFirstComponent = itab_JieYuanBase.Component;
                    }
                }
            }
        }
        // The grid is laid out and the scroll view reset before the first selection, so the offset
        // set by OnItemClick applies to the final layout.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
        // A preset component from JieYuanData wins over the first entry; either key has to be in
        // m_ComponentDic for the lookup to work.
        if (JieYuanData.LevelUpSelectComponent != -1)
        {
            OnItemClick(m_ComponentDic[JieYuanData.LevelUpSelectComponent]);
        }
        else
        {
            OnItemClick(m_ComponentDic[nFirstComponent]);
        }
    }
    /// <summary>
    /// Returns the items ordered by JieYuanData.CompareByComponent, in two passes: first all items
    /// that can still level up (current and next rows both exist), then all items at their top
    /// level (current row only). Items with no base row, a component outside StrengthenLevel, or no
    /// current row are left out.
    /// </summary>
    private List<SMDJieYuanItemUnit> GetSortedList()
    {
        List<SMDJieYuanItemUnit> SortedList = new List<SMDJieYuanItemUnit>();
        SortedList.AddRange(JieYuanData.EquipList);
        SortedList.Sort(JieYuanData.CompareByComponent);
        List<SMDJieYuanItemUnit> tList = new List<SMDJieYuanItemUnit>();
        // Row id example: component 3 at level 7 reads row 3007 and checks for row 3008.
        for (int i = 0; i < SortedList.Count; i++)
        {
            SMDJieYuanItemUnit CurUnit = SortedList[i];
            Tab_JieYuanBase jieyuanItem = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(CurUnit.Id);
            if (jieyuanItem != null)
            {
                int idx = jieyuanItem.Component - 1;
                if (idx >= 0 && idx < JieYuanData.StrengthenLevel.Count)
                {
                    int level = JieYuanData.StrengthenLevel[idx];
                    Tab_JieYuanLevelUp CurrentLevelData = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(jieyuanItem.Component * 1000 + level);
                    Tab_JieYuanLevelUp NextLevelData = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(jieyuanItem.Component * 1000 + (level + 1));
                    if (CurrentLevelData != null && NextLevelData != null)
                    {
                        tList.Add(CurUnit);
                    }
                }
            }
        }

        // The second pass uses the same checks but keeps only items whose next row is missing, so
        // maxed items follow all upgradable ones.
        for (int i = 0; i < SortedList.Count; i++)
        {
            SMDJieYuanItemUnit CurUnit = SortedList[i];
            Tab_JieYuanBase jieyuanItem = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(CurUnit.Id);
            if (jieyuanItem != null)
            {
                int idx = jieyuanItem.Component - 1;
                if (idx >= 0 && idx < JieYuanData.StrengthenLevel.Count)
                {
                    int level = JieYuanData.StrengthenLevel[idx];
                    Tab_JieYuanLevelUp CurrentLevelData = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(jieyuanItem.Component * 1000 + level);
                    Tab_JieYuanLevelUp NextLevelData = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(jieyuanItem.Component * 1000 + (level + 1));
                    if (CurrentLevelData != null && NextLevelData == null)
                    {
                        tList.Add(CurUnit);
                    }
                }
            }
        }
        // Each item lands in at most one pass, since the two passes need opposite results for the
        // next row.
        return tList;
    }


    /// <summary>
    /// Fills the detail area for list entry nId from the current row (component * 1000 + level) and
    /// the next row. It records CurId, CurItem and CurComponent and sets the bar targets used by
    /// the animation. It returns early and leaves the panel as is for an out-of-range index, a
    /// missing unit or base row, a bad component or a missing current row.
    /// </summary>
    private void ShowAttrPanel(int nId)
    {
        if (nId < 0 || nId >= m_UnitList.Count)
        {
            return;
        }
        // CurId is stored before the null checks below, so it changes even if the panel is not
        // refilled.
        CurId = nId;
        if (m_UnitList[nId].CurUnit == null)
        {
            return;
        }
        CurItem = m_UnitList[nId].CurUnit;
        Tab_JieYuanBase JieYuanItem = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_UnitList[nId].CurUnit.Id);
        if (JieYuanItem == null)
        {
            return;
        }
        CurComponent = JieYuanItem.Component;
        int idx = JieYuanItem.Component - 1;
        if (idx < 0 || idx >= JieYuanData.StrengthenLevel.Count)
        {
            return;
        }
        int level = JieYuanData.StrengthenLevel[idx];
        Tab_JieYuanLevelUp CurLevelUpItem = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(JieYuanItem.Component * 1000 + level);
        if (CurLevelUpItem == null)
        {
            return;
        }

        m_ItemCtrl.ChangeItem(CurItem, false, false);
        m_UnitList[nId].RefreshLevelLabel(level);
        m_LevelBefore.text = level.ToString();
        // Cost is the row's ExpByTime compared with owned points. When points are short, auto mode
        // stops and the owned amount gets a different color tag.
        int JieYuanPointCost = GameManager.gameManager.PlayerDataPool.Money.GetMoney_JieYuanPoint();
        int JieYuanPointNeed = CurLevelUpItem.ExpByTime;
        bool IsJieYuanPointEnough;
        if (JieYuanPointCost < JieYuanPointNeed)
        {
            OnStopAutoLevelUpBtnClick();
            m_CostLabel.text = string.Format("[FF0A0AFF]{0}[-][1850A5FF]/{1}[-]", JieYuanPointCost, JieYuanPointNeed);
            IsJieYuanPointEnough = false;
        }
        else
        {
            m_CostLabel.text = string.Format("[1850A5FF]{0}[-][1850A5FF]/{1}[-]", JieYuanPointCost, JieYuanPointNeed);
            IsJieYuanPointEnough = true;
        }
        // Rows whose id or value is negative are hidden; slots past the row's attribute count are
        // left unchanged.
        for (int i = 0; i < m_AttrNameList.Length; i++)
        {
            if (i < CurLevelUpItem.AttrIdList.Count)
            {
                int Id = CurLevelUpItem.AttrIdList[i];
                int Value = CurLevelUpItem.AttrValueList[i];
                if (Id < 0 || Value < 0)
                {
                    m_AttrListGo[i].SetActive(false);
                    continue;
                }
                m_AttrListGo[i].SetActive(true);
                m_AttrNameList[i].gameObject.SetActive(true);
                // The attribute name comes from the client dictionary and goes through
                // FormatString, which needs at least two characters.
                m_AttrNameList[i].text = FormatString(StrDictionary.GetClientDictionaryString(string.Format("\"#{0}\"", Id))) + ":";
                m_AttrBefore[i].text = Value.ToString();
            }
        }

        // Despite its name, IsMaxLevel holds true when the next row exists, and the red point and
        // both button states below depend on that.
        Tab_JieYuanLevelUp NextLevelUpItem = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(JieYuanItem.Component * 1000 + level + 1);
        bool IsMaxLevel;
        if (NextLevelUpItem == null)
        {
            IsMaxLevel = false;
            OnStopAutoLevelUpBtnClick();
            for (int i = 0; i < m_ArrowGo.Length; i++)
            {
                m_ArrowGo[i].SetActive(false);
            }
            for (int i = 0; i < m_AttrAfter.Length; i++)
            {
                m_AttrAfter[i].gameObject.SetActive(false);
            }
            m_CostLabel.text = string.Format("[1850A5FF]{0}[-]", JieYuanPointNeed);
            m_LevelAfter.gameObject.SetActive(false);
            m_LevelArrow.gameObject.SetActive(false);
            m_UnitList[nId].RefreshLevelLabel(level, true);
        }
        else
        {
            IsMaxLevel = true;
            m_LevelAfter.gameObject.SetActive(true);
            m_LevelArrow.SetActive(true);
            m_LevelAfter.text = (level + 1).ToString();
            for (int i = 0; i < m_AttrNameList.Length; i++)
            {
                if (i < NextLevelUpItem.AttrIdList.Count)
                {
                    int NextValue = NextLevelUpItem.AttrValueList[i];
                    m_ArrowGo[i].SetActive(true);
                    m_AttrAfter[i].gameObject.SetActive(true);
                    m_AttrAfter[i].text = NextValue.ToString();
                }
            }
            // Bar targets are updated only when a next row exists; when it doesn't, the animation
            // fields keep their earlier values.
            m_NowExp = JieYuanData.StrengthenExp[idx];
            m_NeedExp = CurLevelUpItem.ExpNeed;
            m_NowLevel = level;
        }
        // The red point and the auto button need both enough points and a next level.
        m_RedPoint.SetActive(IsJieYuanPointEnough && IsMaxLevel);

        // During auto mode the manual button stays off, whatever the checks say.
        if (!bIsAuto)
        {
            m_LevelUpBtn.isEnabled = IsJieYuanPointEnough && IsMaxLevel;
        }
        else
        {
            m_LevelUpBtn.isEnabled = false;
        }
        m_AutoLevelUpBtn.isEnabled = IsJieYuanPointEnough && IsMaxLevel;
    }//打开详情面板

    /// <summary>
    /// Advances the drawn experience toward the target from the latest reply and crosses into the
    /// next level once if the level went up. For example, from 80/100 at level 3 to a reply of
    /// 20/150 at level 4 at speed 300 and 60 fps, m_OldExp gains 5 per frame. It resets at 100,
    /// switches to need 150 and speed 450, then stops at 20 and hands off to UpdateJieYuanData.
    /// </summary>
    void UpdateExpBarEffect()
    {
        if (!ShowExpProgress)
        {
            return;
        }
        // The sound is requested on every frame the animation runs.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22023);
        // Status is true while the drawn level is below the reply's level, so one rollover is
        // still due.
        bool Status = m_OldLevel < m_NowLevel;
        // At least one point per frame, so the bar still moves when speed * deltaTime rounds down
        // to zero.
        m_OldExp += Mathf.Max(1, System.Convert.ToInt32(m_Speed * Time.deltaTime));
        // On rollover the bar restarts at 0 with the new level's need and speed and plays the
        // level-up effect.
        if (Status && m_OldExp >= m_OldNeedExp)
        {
            m_OldExp = 0;
            m_OldLevel += 1;
            m_OldNeedExp = m_NeedExp;
            m_Speed = m_NeedExp * 3;
            ShowLevelUpEffect();
            if (m_OldLevel >= m_NowLevel)
            {
                Status = false;
            }
        }
        // The fraction is clamped because experience can overshoot its need by one frame's step;
        // the effect is placed between the sprite's minWidth and width.
        float Persentage = (float)m_OldExp / m_OldNeedExp;
        Persentage = Mathf.Clamp01(Persentage);
        m_ProgressBar.Set(Persentage);
        UIManager.SetLabel(m_Exp, m_OldExp + "/" + m_NeedExp);
        m_JieYuanExpEffect.transform.localPosition = new Vector3(m_JieYuanCurExp.minWidth + (m_JieYuanCurExp.width - m_JieYuanCurExp.minWidth) * Persentage, 0, 0);
        m_JieYuanExpEffect.SetActive(Persentage > float.Epsilon);
        // Once no rollover is left and the target is reached, the bar is resynced from stored
        // data, which also ends the animation; in auto mode the next request is sent.
        if (!Status && m_OldExp >= m_NowExp)
        {
            UpdateJieYuanData(CurId);
            if (bIsAuto)
            {
                ConfirmLevelUp();
            }
        }
    }

    /// <summary>
    /// Resets the bar and all "Old"/"Now" animation fields to the stored level and experience of
    /// entry nId and turns off ShowExpProgress. At the top level it shows a full bar with a
    /// dictionary text instead.
    /// </summary>
    private void UpdateJieYuanData(int nId)
    {
        if (nId < 0 || nId >= m_UnitList.Count)
        {
            return;
        }
        if (m_UnitList[nId].CurUnit == null)
        {
            return;
        }
        Tab_JieYuanBase JieYuanItem = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_UnitList[nId].CurUnit.Id);
        if (JieYuanItem == null)
        {
            return;
        }
        int level = JieYuanData.GetJieYuanStrengthenLevel(JieYuanItem.Component);
        var CurLevelUpItem = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(JieYuanItem.Component * 1000 + level);
        if (CurLevelUpItem == null)
        {
            return;
        }
        // The animation stops before any branch, so picking another entry or finishing a run
        // always ends it.
        ShowExpProgress = false;
        Tab_JieYuanLevelUp NextLevelUpItem = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(JieYuanItem.Component * 1000 + (level + 1));
        if (NextLevelUpItem == null)
        {
            m_ProgressBar.Set(1);
            m_Exp.text = StrDictionary.GetClientDictionaryString("#{1663014}");
            m_JieYuanExpEffect.transform.localPosition = new Vector3(m_JieYuanCurExp.width, 0, 0);
            m_JieYuanExpEffect.SetActive(true);
            return;
        }
        // Old and Now get the same values, so a later animation starts from the current bar
        // position.
        m_OldExp = JieYuanData.GetJieYuanStrengthenExp(JieYuanItem.Component);
        m_NowExp = JieYuanData.GetJieYuanStrengthenExp(JieYuanItem.Component);
        m_OldNeedExp = CurLevelUpItem.ExpNeed;
        m_NeedExp = CurLevelUpItem.ExpNeed;
        m_OldLevel = JieYuanData.GetJieYuanStrengthenLevel(JieYuanItem.Component);
        m_NowLevel = JieYuanData.GetJieYuanStrengthenLevel(JieYuanItem.Component);
        // When need is zero, the bar and label are not updated, which avoids dividing by zero.
        if (m_NeedExp != 0)
        {
            float CurPercent = (float)m_NowExp / m_NeedExp;
            m_ProgressBar.value = CurPercent;
            m_Exp.text = m_NowExp + "/" + m_NeedExp;
            m_Speed = CurLevelUpItem.ExpNeed * 3;
            m_JieYuanExpEffect.transform.localPosition = new Vector3(m_JieYuanCurExp.minWidth + (m_JieYuanCurExp.width - m_JieYuanCurExp.minWidth) * CurPercent, 0, 0);
            m_JieYuanExpEffect.SetActive(CurPercent > float.Epsilon);
        }
    }//刷新经验条

    /// <summary>
    /// Called at each bar rollover. The button effect plays only in manual mode. The level, icon
    /// and attribute effects play only when a reply has raised NewLevelList above OldLevelList, and
    /// then OldLevelList catches up so they play once per level.
    /// </summary>
    private void ShowLevelUpEffect()
    {
        if (!bIsAuto)
        {
            EffectManager.Instance.CreateEffect("UIEffect/" + m_EffectName1, m_BtnEffectPoint, 0, m_EffectName1, 2000);
        }

        // Needs CurComponent to be set already, since it indexes by CurComponent - 1.
        int Level = OldLevelList[CurComponent - 1];
        int NewLevel = NewLevelList[CurComponent - 1];
        // Attribute effects play only for base attributes with non-negative id and value and an
        // index below the three effect points.
        if (NewLevel > Level)//说明升级情况
        {
            OldLevelList[CurComponent - 1] = NewLevel;
            EffectManager.Instance.CreateEffect("UIEffect/" + m_ExpBarEffectName, m_ExpBarEffectPoint, 0, m_ExpBarEffectName, 1000);
            EffectManager.Instance.CreateEffect("UIEffect/" + m_EffectName2, m_LevelEffectPoint, 0, m_EffectName2, 1000);
            EffectManager.Instance.CreateEffect("UIEffect/" + m_EffectName3, m_ItemIconEffectPoint, 0, m_EffectName3, 1000);
            Tab_JieYuanBase JieYuanItem = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(CurItem.Id);
            if (JieYuanItem != null)
            {
                for (int i = 0; i < JieYuanItem.BaseAttrIdList.Count; i++)
                {
                    if (JieYuanItem.BaseAttrIdList[i] >= 0 && JieYuanItem.BaseAttrValueList[i] >= 0 && i < m_AttrEffectPoints.Length)
                    {
                        EffectManager.Instance.CreateEffect("UIEffect/" + m_EffectName2, m_AttrEffectPoints[i], 0, m_EffectName2, 1000);
                    }
                }
            }
        }
    }//升级成功的特效

    /// <summary>
    /// Turns each entry's red point on when its item has a next row and owned points cover the
    /// current row's ExpByTime, using the same test as CanLevelUp.
    /// </summary>
    private void UpdateRedPoint()
    {
        for (int i = 0; i < m_UnitList.Count; i++)
        {
            JieYuanLevelUpUnit LevelUpUnit = m_UnitList[i];
            if (LevelUpUnit == null)
            {
                continue;
            }
            SMDJieYuanItemUnit CurUnit = LevelUpUnit.CurUnit;
            if (CurUnit == null)
            {
                continue;
            }
            Tab_JieYuanBase itab_JieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(CurUnit.Id);
            if (itab_JieYuanBase == null)
            {
                continue;
            }
            // Looks up the current row from the item's component level; items with no current row
            // keep their red point state unchanged.
            Tab_JieYuanLevelUp LevelUpTabCur = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(itab_JieYuanBase.Component * 1000 + JieYuanData.StrengthenLevel[itab_JieYuanBase.Component - 1]);
            if (LevelUpTabCur == null)
            {
                continue;
            }
            Tab_JieYuanLevelUp LevelUpTabNext = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(itab_JieYuanBase.Component * 1000 + JieYuanData.StrengthenLevel[itab_JieYuanBase.Component - 1] + 1);
            bool HasNextLevel = LevelUpTabNext != null;
            int JieYuanPointCost = GameManager.gameManager.PlayerDataPool.Money.GetMoney_JieYuanPoint();
            int JieYuanPointNeed = LevelUpTabCur.ExpByTime;

            bool IsJieYuanPointEnough = JieYuanPointCost >= JieYuanPointNeed;

            // Uses the non-short-circuit &, which gives the same result here because both operands
            // are plain bools.
            LevelUpUnit.SetRedPoint(HasNextLevel & IsJieYuanPointEnough);
        }
    }

    /// <summary>
    /// Stores the level from the reply so ShowLevelUpEffect can tell at rollover that the level
    /// changed.
    /// </summary>
    private void UpdateEffect(GC_JieYuanLevelUp_Ret vMsg)
    {
        NewLevelList[vMsg.Component - 1] = vMsg.EquipLevel;
    }

    /// <summary>
    /// Handles a level-up reply, but only for the shown component.
    /// </summary>
    private void OnLevelUpSuccess(GC_JieYuanLevelUp_Ret vMsg)
    {
        if (vMsg.Component == CurComponent)
        {
            // The order matters: the panel sets the new bar targets, the red points refresh, the
            // new level is recorded, and then the animation starts on the next Update.
            ShowAttrPanel(CurId);
            UpdateRedPoint();
            UpdateEffect(vMsg);
            ShowExpProgress = true;
        }
    }//升级成功发送消息后打开面板

    public void OnLevelUpBtnClick()
    {
        ConfirmLevelUp();
    }

    /// <summary>
    /// Selects a list entry, identified by its object name parsed as an index into m_UnitList.
    /// </summary>
    public void OnItemClick(GameObject go)//UI物品列表里的按钮的点击事件
    {
        // Any selection, including the initial one, ends auto mode first.
        OnStopAutoLevelUpBtnClick();

        int nId = -1;
        // Objects whose names aren't integers, or whose index is out of range, are ignored.
        if (!int.TryParse(go.name, out nId))
        {
            return;
        }
        if (nId < 0 || nId >= m_UnitList.Count)
        {
            return;
        }
        if (m_LastIndex >= 0)
        {
            m_UnitList[m_LastIndex].SetClickState();
        }
        // A preset component scrolls its entry into view at 90 units per row and is then cleared,
        // so later clicks don't scroll.
        if (JieYuanData.LevelUpSelectComponent != -1)
        {
            UIManager.SetScrollViewOffset(m_ScrollView, nId * 90, true);
            JieYuanData.LevelUpSelectComponent = -1;
        }
        m_UnitList[nId].SetClickState();
        m_LastIndex = nId;
        ShowAttrPanel(nId);
        // UpdateJieYuanData runs after ShowAttrPanel so the bar shows the new entry and any
        // animation from the last entry stops.
        UpdateJieYuanData(nId);
    }

    /// <summary>
    /// Starts the auto loop with one request; the next ones are sent from UpdateExpBarEffect after
    /// each finished animation.
    /// </summary>
    public void OnStartAutoLevelUpBtnClick()
    {
        bIsAuto = true;
        m_LevelUpBtn.isEnabled = false;
        m_AutoLevelUpStartBtn.gameObject.SetActive(false);
        m_AutoLevelUpStopBtn.gameObject.SetActive(true);
        ConfirmLevelUp();
    }

    /// <summary>
    /// Re-enables the manual button without checks; ShowAttrPanel sets its real state when it runs
    /// next.
    /// </summary>
    public void OnStopAutoLevelUpBtnClick()
    {
        bIsAuto = false;
        m_LevelUpBtn.isEnabled = true;
        m_AutoLevelUpStartBtn.gameObject.SetActive(true);
        m_AutoLevelUpStopBtn.gameObject.SetActive(false);
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.JieYuanLevelUpUI);
    }

    /// <summary>
    /// Sends a level-up request for the shown item's component, and only when CanLevelUp passes;
    /// the result arrives as the reply handled by OnLevelUpSuccess.
    /// </summary>
    private void ConfirmLevelUp()
    {
        if (!CanLevelUp())
        {
            return;
        }
        Tab_JieYuanBase JieYuanItem = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(CurItem.Id);
        CG_JieYuanLevelUp_Ask vMsg = new CG_JieYuanLevelUp_Ask();
        vMsg.Component = JieYuanItem.Component;
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// True only when an item is selected, its base row and current row exist, a next row exists,
    /// and owned points cover the current row's ExpByTime.
    /// </summary>
    private bool CanLevelUp()
    {
        if (CurItem == null)
        {
            return false;
        }
        Tab_JieYuanBase JieYuanItem = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(CurItem.Id);
        if (JieYuanItem == null)
        {
            return false;
        }
        int idx = JieYuanItem.Component - 1;
        int level = JieYuanData.StrengthenLevel[idx];
        Tab_JieYuanLevelUp CurLevelUpItem = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(JieYuanItem.Component * 1000 + level);
        if (CurLevelUpItem == null)
        {
            return false;
        }
        Tab_JieYuanLevelUp NextLevelUpItem = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(JieYuanItem.Component * 1000 + (level + 1));
        if (NextLevelUpItem == null)
        {
            return false;
        }
        int JieYuanPointCost = GameManager.gameManager.PlayerDataPool.Money.GetMoney_JieYuanPoint();
        int JieYuanPointNeed = CurLevelUpItem.ExpByTime;
        if (JieYuanPointCost < JieYuanPointNeed)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 通过标签控制string形式转换，前四个字首尾添加导致无法正常显示汉字的',手动添加一个平滑过渡标签
    /// </summary>
    private string FormatString(string vName)
    {
        // Wraps the full name between its first and second characters, with the name itself inside
        // a color tag; the input needs at least two characters.
        return string.Format("{0}[00000000]{1}[-]{2}", vName[0], vName, vName[1]);
    }
    /// <summary>
    /// Reads the player's current JieYuanData on every access instead of caching it.
    /// </summary>
    private JieYuanData JieYuanData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.JieYuanData;
        }
    }
}
