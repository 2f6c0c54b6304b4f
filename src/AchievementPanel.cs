/*
 * Drives an NGUI achievement screen with four areas: a left accordion of main classes that opens
 * into subclass buttons, a summary panel with total and per-class point bars and a recently
 * completed list, a filtered right-hand list for the chosen subclass, and a share popup that posts
 * an achievement link to a chat channel. Awake binds the scene objects and registers the data
 * events, and Init must run next to read the player's HonorData and build the left list, class
 * bars and summary. Clicks lead from main class to subclass to detail row, and coroutines delay
 * each step so the grids can rebuild. Only one detail row is expanded at a time, tracked in
 * m_lastSelectedItem across both lists. Every expand shifts the rows below it and must be undone
 * by a matching collapse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Shark;
using static Shark.GC_DispatchEventList;
using SMDAchievementUnitData = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData;

public class AchievementPanel : ComponentBase
{
    public UIScrollView m_leftScrollView;//左边滚动条
    public UIGrid m_mainGrid;//主成就类型表子项格子
    public UIGrid m_subGrid;//子成就类型表子项格子
    public GameObject m_prfbMainTypeTableItem;//主成就类型表子项
    public GameObject m_prfbSubTypeTableItem;//子成就类型表子项
    public GameObject m_totalDetailPanel;//汇总界面
    public GameObject m_subDetailPanel;//右边子成就界面
    public GameObject m_prfbAchvDetailTableItem;//右边子成就子项
    public UISprite m_arrow;//下拉提示
    public UILabel m_myAchvTotalPointLabel;//当前总点数
    public UISlider m_myAchvTotalPointSliderBar;//进度条

    public UIScrollView m_recentScrollView;//最新完成的成就滚动条
    public UIGrid m_recentGrid;//最新完成的成就格子

    public UIScrollView m_rightScrollView;//右边滚动条
    public UIGrid m_rightGrid;//右边子项格子
    public UILabel m_subTypeNameLabel;//子成就类型名
    public UILabel m_subTypeProgressValueLabel;//子成就类型点数
    public UISlider m_subProgressBar;//进度条
    public GameObject m_subTypeContainer;//子成就类型级别菜单容器(SubLevelProgress)

    public UILabel m_filterBtnLabel;//筛选按钮，收取全部成就后，设置为暂无成就，可提升成就

    public GameObject m_sharePanel;//分享界面

    public GameObject m_popScrollableDropList;//过滤下拉列表

    private AchvMainTypeTableItemBtn m_lastSelectBtn;//上一次选中的主类按钮
    private AchvMainTypeTableItemBtn m_currentSelectBtn;//当前选中的主类按钮
    private AchvDetailTableItem m_lastSelectedItem;//上一次选择的子项
    private AchvDetailTableItem m_currentShareItem;//当前要分享的

    private AchvSubTypeTableItemBtn m_currentSelectSubItem;//当前选中的子类按钮

    private int m_currentSelectSubItemIndex;//类型选中位置

    private int MAX_ACHV_SUB_KIND;//表格中子成就分类种数，取表格数据

    private int SPRINT_OFFSET;//弹性修正
    private int SPRINT_STRENGTH;//弹簧的弹性

    private Vector3 m_orgMainScrollViewPos;

    private HonorData m_honorData;//荣誉数据

    private List<AchvMainTypeTableItemBtn> m_mainTypeBtnList;
    private List<AchvSubTypeTableItemBtn> m_subTypeBtnList;
    private List<AchvDetailTableItem> m_rightScrollTableList;

    private int[] m_subAllProgress;//每个子类成就总点数
    private int m_myTotalProgress;//玩家总成就点数

    private int m_subAchvedPointSum;//玩家达成子类成就点
    private int m_subAllPointSum;//子类成就分类总点数

    /// <summary>
    /// Achievements of the selected subclass as GetSubAchvList builds them: achieved entries first,
    /// then unachieved ones, with table entries the server has not sent added as Status 0
    /// placeholders.
    /// </summary>
    private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> m_subAchvList;//子类别成就列表

    //排序
    private class SortByStatus:Comparer<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>{
        /// <summary>
        /// Orders higher Status first, then lower Id on a tie. For example, x with Status 2 against
        /// y with Status 1 gives 1 - 2 = -1, so x sorts first.
        /// </summary>
        public override int Compare(SMDAchievementUnitData x, SMDAchievementUnitData y)
        {
            if(y.Status != x.Status)
                return y.Status - x.Status;

            return x.Id - y.Id;
        }
    }
    /// <summary>
    /// The subclass list split by SeperateList: slot 0 holds Status 0 entries and slot 1 holds all
    /// others, so the UnAchieved (0) and Achieved (1) values of ePopListIndex index straight into
    /// it.
    /// </summary>
    private List<SMDAchievementUnitData>[] m_doubleList;

    //过滤筛选拆分列表
    private int m_subClassId;

    private List<SMDAchievementUnitData> m_recentAchvList;//最新列表

    private bool m_isInitShareEvent;
    private bool m_isDownArrow;

    /// <summary>
    /// Achievement to jump to after opening, copied from HonorData in Init and used by
    /// DelayToSwitchMainTypeBtn; -1 means no jump.
    /// </summary>
    private int m_toShowAchvId;//克服延迟加载

    private int FRAMES_TO_DELAY;//延迟五帧

    private bool m_isRecentScrollViewInited;

    private bool m_isNeedScrollViewResetPosit;//最新栏是否需要重置

    private string STRING_ACHIEVED;
    private string STRING_UNACHIEVED;
    private string STRING_ALL;
    private List<string> m_dropListItems;
    private int MAX_SHOW_ITEM_COUNT;
    private int MAX_RECENT_SHOW_ITEM_COUNT;

    private int SPRING_STRENGTH;

    /// <summary>
    /// When false, RightTableItemOnClick still expands the last row but does not spring the right
    /// scroll view; the automatic jump turns it off for its one click.
    /// </summary>
    private bool m_isLastItemNeedSpring;//是否需要弹性

    private Vector3 m_rightScrollViewOrgPos;//右滚动条初始位置
    private Vector3 m_rightScrollViewShinkPos;//右滚动条动画收缩位置

    private Vector3 m_recentScrollViewOrgPos;//上滚动条初始位置
    private Vector3 m_recentScrollViewShinkPos;//上滚动条动画收缩位置

    /// <summary>
    /// Filter choices matched against the drop list's localized text. All means the whole subclass
    /// list, the two non-negative values index m_doubleList, and Unknown makes InitRightScrollView
    /// do nothing.
    /// </summary>
    private enum ePopListIndex
    {
        Unknown = -2,
        All = -1,
        UnAchieved = 0,
        Achieved = 1
    }

    /// <summary>
    /// Sets defaults before anything else runs. MAX_ACHV_SUB_KIND is replaced by the table count in
    /// Init, and the three strings are replaced by dictionary text in Awake.
    /// </summary>
    private void InitVariables()
    {
        MAX_ACHV_SUB_KIND = 1;
        SPRINT_OFFSET = 2;
        SPRINT_STRENGTH = 3;
        FRAMES_TO_DELAY = 5;
        STRING_ACHIEVED = "";
        STRING_UNACHIEVED = "";
        STRING_ALL = "";
        MAX_SHOW_ITEM_COUNT = 5;
        MAX_RECENT_SHOW_ITEM_COUNT = 2;
        SPRING_STRENGTH = 30;
    }
    /// <summary>
    /// Runs once per panel instance. Events are registered here, but the handlers read m_honorData
    /// and the lists that Init creates, so Init has to follow before any data event arrives.
    /// </summary>
    public override void Awake() 
    {
        UnityEngine.Debug.LogError("1 AchievementPanel awake here");
        InitVariables();
        SetAttributes();

        m_isRecentScrollViewInited = false;
        m_isNeedScrollViewResetPosit = true;

        STRING_ACHIEVED = StrDictionary.GetClientDictionaryString("#{1667014}");//已完成
        STRING_UNACHIEVED = StrDictionary.GetClientDictionaryString("#{1667015}");//未完成
        STRING_ALL = StrDictionary.GetClientDictionaryString("#{1667016}");//全部

        // The order here (all, unachieved, achieved) is the order the popup list shows. Selection
        // goes by label text, not by position.
        m_dropListItems = new List<string>();//过滤列表
        m_dropListItems.Add(STRING_ALL);
        m_dropListItems.Add(STRING_UNACHIEVED);
        m_dropListItems.Add(STRING_ACHIEVED);

        m_doubleList = new List<SMDAchievementUnitData>[2];
        m_doubleList[0] = new List<SMDAchievementUnitData>();
        m_doubleList[1] = new List<SMDAchievementUnitData>();
  
        // Registers the event handlers only when the root object's name passes IsEqualObjName.
        // Dispose removes them through the same check.
        HandleOnEnable(rootObj.name);
    }

    /// <summary>
    /// Binds fields by fixed slot in the attribute list (0 to 23). The prefab's list must keep this
    /// exact order, or GetComponent finds the wrong object or returns null.
    /// </summary>
    private void SetAttributes() 
    {
        AttributeList attrList = GetAttrList();
        m_leftScrollView = attrList.m_lstGameObj[0].GetComponent<UIScrollView>();//左边滚动条
        m_mainGrid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();//主成就类型表子项格子
        m_subGrid = attrList.m_lstGameObj[2].GetComponent<UIGrid>();//子成就类型表子项格子
        m_prfbMainTypeTableItem = attrList.m_lstGameObj[3];//主成就类型表子项
        m_prfbSubTypeTableItem = attrList.m_lstGameObj[4];//子成就类型表子项
        m_totalDetailPanel = attrList.m_lstGameObj[5];//汇总界面
        m_subDetailPanel = attrList.m_lstGameObj[6];//右边子成就界面
        m_prfbAchvDetailTableItem = attrList.m_lstGameObj[7];//右边子成就子项
        m_arrow = attrList.m_lstGameObj[8].GetComponent<UISprite>();
        m_myAchvTotalPointLabel = attrList.m_lstGameObj[9].GetComponent<UILabel>();//当前总点数
        m_myAchvTotalPointSliderBar = attrList.m_lstGameObj[10].GetComponent<UISlider>();//进度条

        m_recentScrollView = attrList.m_lstGameObj[11].GetComponent<UIScrollView>();//最成完成的成就滚动条
        m_recentGrid = attrList.m_lstGameObj[12].GetComponent<UIGrid>();//最新完成的格子

        m_rightScrollView = attrList.m_lstGameObj[13].GetComponent<UIScrollView>();//右边滚动条
        m_rightGrid = attrList.m_lstGameObj[14].GetComponent<UIGrid>();//右边子项格子
        m_subTypeNameLabel = attrList.m_lstGameObj[15].GetComponent<UILabel>();//子成就类型名
        m_subTypeProgressValueLabel = attrList.m_lstGameObj[16].GetComponent<UILabel>();//子成就类型点数
        m_subProgressBar = attrList.m_lstGameObj[17].GetComponent<UISlider>();//子成就进度条
        m_subTypeContainer = attrList.m_lstGameObj[18];//子成就等级菜单容器

        m_filterBtnLabel = attrList.m_lstGameObj[19].GetComponent<UILabel>();//过滤状态

        m_sharePanel = attrList.m_lstGameObj[20];//分享界面

        m_popScrollableDropList = attrList.m_lstGameObj[21];//过滤下拉列表

        UIButton btn = attrList.m_lstGameObj[22].GetComponent<UIButton>();
        btn.onClick.Add(new EventDelegate(PopupListOnClick));

        btn = attrList.m_lstGameObj[23].GetComponent<UIButton>();//分享界面背景
        btn.onClick.Add(new EventDelegate(SharePanelMaskOnClick));

        CheckAndAddComp(m_popScrollableDropList, typeof(PopScrollableDropList));
    }

    /// <summary>
    /// Popup row callback. The row's child "Label" text becomes the filter button text, and
    /// InitRightScrollView maps that text back to a filter. Picking the filter already shown does
    /// nothing.
    /// </summary>
    private void DropListItemOnClick(GameObject go)
    {
        if (go == null)
            return;

        UILabel lb = go.transform.Find("Label").GetComponent<UILabel>();
        if (lb == null)
            return;

        if (m_filterBtnLabel.text == lb.text)
            return;

        m_filterBtnLabel.text = lb.text;
        InitRightScrollView(m_filterBtnLabel.text);
    }

    /// <summary>
    /// Close callback from the popup. It puts the arrow state back to down, so the next
    /// PopupListOnClick toggle turns it up again.
    /// </summary>
    public void OnClosePopScrollableDropListUI()
    {
        m_isDownArrow = true;
        DownArrow();
    }

    /// <summary>
    /// Builds the panel from the player's honor data. The left list comes first and then the class
    /// bar slots, because UpdatePanelByAchvList writes into the Item_n slots that FillRightSubType
    /// has just activated.
    /// </summary>
    public void Init() 
    {
        m_honorData = GameManager.gameManager.PlayerDataPool.HonorData;

        m_mainTypeBtnList = new List<AchvMainTypeTableItemBtn>();

        m_subTypeBtnList = new List<AchvSubTypeTableItemBtn>();
        m_rightScrollTableList = new List<AchvDetailTableItem>();

        m_isInitShareEvent = false;
        m_isDownArrow = true;
        m_lastSelectedItem = null;
        m_currentSelectSubItem = null;
        m_currentSelectSubItemIndex = -1;

        // The main class count sets the size of the per-class point array and how many class bar
        // slots are used.
        MAX_ACHV_SUB_KIND = DataInstance<Tab_AchievementClass>.Instance.GetData().Count;//取表格数据
        m_subAllProgress = new int[MAX_ACHV_SUB_KIND];
        m_myTotalProgress = 0;

        FillLeftScrollView();
        FillRightSubType();
        UpdatePanelByAchvList();

        m_toShowAchvId = -1;
        // A pending jump target is used once: HonorData's copy is set back to -1, so a later Init
        // does not repeat the jump.
        if (m_honorData.ToShowAchvId != -1)
        {
            m_toShowAchvId = m_honorData.ToShowAchvId;
            m_honorData.ToShowAchvId = -1;
            AddAndProcessCoroutine(DelayToSwitchMainTypeBtn());
        }
    }

    /// <summary>
    /// Searches only the class buttons. The summary button is never added to m_mainTypeBtnList and
    /// has a null m_ac.
    /// </summary>
    private AchvMainTypeTableItemBtn GetMainTypeBtnById(int nClassId)
    {
        for (int i = 0, len = m_mainTypeBtnList.Count; i < len; i++) 
        {
            if (m_mainTypeBtnList[i].m_ac != null)
            {
                if(nClassId == m_mainTypeBtnList[i].m_ac.ID)
                    return m_mainTypeBtnList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Only finds buttons that delayCall has already created. Before that coroutine runs, or after
    /// the sub grid is destroyed, it returns null.
    /// </summary>
    private AchvSubTypeTableItemBtn GetSubTypeBtnById(int nSubClassId)
    {
        if (m_subTypeBtnList == null)
            return null;

        for (int i = 0, len = m_subTypeBtnList.Count; i < len; i++)
        {
            if (m_subTypeBtnList[i].m_as != null)
            {
                if (nSubClassId == m_subTypeBtnList[i].m_as.ID)
                    return m_subTypeBtnList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Replays the clicks a player would make to reach m_toShowAchvId: its main class, then its
    /// subclass, then its row. The waits in between matter because delayCall creates the subclass
    /// buttons only after its own yield, so an immediate lookup would find nothing.
    /// </summary>
    IEnumerator DelayToSwitchMainTypeBtn()
    {
        //等待一帧，确保滚动条初始化成功
        yield return 1;

        Tab_AchievementBase ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(m_toShowAchvId);

        if (ab != null)
        {
            AchvMainTypeTableItemBtn btn = GetMainTypeBtnById(ab.ClassID);
            if (btn != null)
            {
                //切换主类
                MainClassTableItemBtnOnClick(btn.rootObj);

                //等待五帧，确保布局刷新完毕
                yield return FRAMES_TO_DELAY;

                AchvSubTypeTableItemBtn subBtn = GetSubTypeBtnById(ab.SubClassID);
                if (subBtn != null)
                {
                    //切换子类
                    SubClassTableItemOnClick(subBtn.rootObj);

                    //等待五帧，确保布局刷新完毕
                    yield return FRAMES_TO_DELAY;

                    AchvDetailTableItem adt = GetDetailTableItemById(m_toShowAchvId);

                    if (adt != null)
                    {
                        // Spring is off for this programmatic click so the scroll view does not
                        // move. MoveToCenter below positions the row instead.
                        m_isLastItemNeedSpring = false;
                        RightTableItemOnClick(adt.rootObj);
                        m_isLastItemNeedSpring = true;
                        yield return FRAMES_TO_DELAY;
                        // Only rows with Index 4 or more are centred, with a -120 offset; earlier
                        // rows are already visible at the top.
                        if (adt.Index >= 4)
                        {
                            ScrollviewItemFit s = adt.rootObj.GetComponent<ScrollviewItemFit>();
                            if (s != null)
                            {
                                s.MoveToCenter(-120.0f);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Matches against m_toShowAchvId, the jump target, and only among rows InitRightScrollView
    /// registered in m_rightScrollTableList.
    /// </summary>
    private AchvDetailTableItem GetDetailTableItemById(int nId)
    {
        for (int i = 0, len = m_rightScrollTableList.Count; i < len; i++)
        {
            if (m_rightScrollTableList[i].m_ab != null)
            {
                if (m_rightScrollTableList[i].m_ab.ID == m_toShowAchvId)
                    return m_rightScrollTableList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds the main class column. Child 0 is always the summary button, with Index 0 and
    /// IsTotal set. Class ids 1 to count follow in order, each with Index equal to its id.
    /// CheckHints relies on this by using ClassID as a child position.
    /// </summary>
    private void FillLeftScrollView() 
    {
        NGUITools.DestroyChildren(m_mainGrid.transform);

        int count = DataInstance<Tab_AchievementClass>.Instance.GetData().Values.Count;

        //总成就
        GameObject go = NGUITools.AddChild(m_mainGrid.gameObject, m_prfbMainTypeTableItem);
        AchvMainTypeTableItemBtn mainBtn = CheckAndAddComp<AchvMainTypeTableItemBtn>(go);
        mainBtn.SetNameLabel(StrDictionary.GetClientDictionaryString("#{1667017}"));
        mainBtn.m_ac = null;
        mainBtn.HideArrow();
        mainBtn.Index = 0;
        mainBtn.IsTotal = true;
        mainBtn.ShowRedPoint(false);

        // The summary button starts as the current selection, so the summary panel is showing when
        // the screen opens.
        m_currentSelectBtn = mainBtn;
        m_currentSelectBtn.Selected = true;
        m_currentSelectBtn.ShowSelectedBtn(true);
        ShowTotalPanel(true);
        UIEventListener.Get(mainBtn.rootObj).onClick = MainClassTableItemBtnOnClick;

        //子成就
        for (int i = 0; i < count; i++) 
        {
            // Ids are looked up as 1..count. An id with no table row is skipped, and the buttons
            // after it then sit one child earlier than their Index.
            Tab_AchievementClass ac = DataInstance<Tab_AchievementClass>.Instance.GetDataById(i + 1);
            if (ac != null) 
            {
                go = NGUITools.AddChild(m_mainGrid.gameObject, m_prfbMainTypeTableItem);
                mainBtn = CheckAndAddComp<AchvMainTypeTableItemBtn>(go);
                m_mainTypeBtnList.Add(mainBtn);
                mainBtn.m_ac = ac;
                mainBtn.SetNameLabel(ac.Name);
                mainBtn.Index = i + 1;
                mainBtn.DownArrow();
                mainBtn.IsTotal = false;
                mainBtn.Selected = false;
                mainBtn.ShowSelectedBtn(false);
                mainBtn.ShowRedPoint(false);

                UIEventListener.Get(mainBtn.rootObj).onClick = MainClassTableItemBtnOnClick;
            }
        }

        m_leftScrollView.ResetPosition();
        m_mainGrid.Reposition();

        // Saved after the reset. The collapse springs in MainClassTableItemBtnOnClick never scroll
        // above this position.
        m_orgMainScrollViewPos = m_leftScrollView.transform.localPosition;//记录位置
    }
    /// <summary>
    /// The drop-list arrow points down at 0 degrees and up when UpArrow turns it 180 degrees on Z.
    /// </summary>
    public void DownArrow() 
    {
        m_arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void UpArrow() 
    {
        m_arrow.transform.rotation = Quaternion.Euler(0, 0, 180.0f);
    }

    //右边子类面板选项
    private void FillRightSubType()
    {
        Tab_AchievementClass asc;

        int i = 0;

        Transform subTypeItem;
        StringBuilder sb = new StringBuilder();

        for (i = 0; i < 6; i++)
        {
            sb.Remove(0, sb.Length);
            sb.Append("Item_").Append(i);
            subTypeItem = m_subTypeContainer.transform.Find(sb.ToString());
            if (i < MAX_ACHV_SUB_KIND)//等级种类可设置
            {
                subTypeItem.gameObject.SetActive(true);
                UILabel lb = subTypeItem.Find("NameLabel").GetComponent<UILabel>();
                asc = DataInstance<Tab_AchievementClass>.Instance.GetDataById(i + 1);
                lb.text = asc.Name;
            }
            else
            {
                subTypeItem.gameObject.SetActive(false);
            }
        }

        sb = null;
    }

    /// <summary>
    /// Rebuilds the recent list from HonorData, showing at most MAX_SHOW_ITEM_COUNT (5) entries.
    /// Existing rows are reused, and rows are only added or destroyed to make up the difference.
    /// </summary>
    private void FillRecentScrollView()
    {
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> list = m_honorData.GetAchvedListButNotDrawFirst();

        // Any expanded row is collapsed first, so the offsets it added do not stay on rows that
        // are about to be reinitialised.
        ResetSelectedSubGridPosit();
        m_recentAchvList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();

        AchvDetailTableItem adti = null;

        GameObject go;

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData smd;
        Tab_AchievementBase ab;

        int nTotalShowCount = list.Count;

        if (nTotalShowCount > MAX_SHOW_ITEM_COUNT)
            nTotalShowCount = MAX_SHOW_ITEM_COUNT;

        // Example: 3 entries with 5 existing children gives -2, and children 3 and 4 are
        // destroyed. 7 entries capped to 5 with 2 children gives 3, and three rows are added.
        int nRemain = nTotalShowCount - m_recentGrid.transform.childCount;
        if (nRemain > 0)
        {
            //动态添加
            for (int i = 0; i < nRemain; i++)
            {
                go = NGUITools.AddChild(m_recentGrid.gameObject, m_prfbAchvDetailTableItem);
            }
        }
        else if (nRemain < 0)
        {
            for (int i = nTotalShowCount; i < m_recentGrid.transform.childCount; i++)
            {
                GameObject.Destroy(m_recentGrid.transform.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < m_recentGrid.transform.childCount; i++)
        {
            if (i >= list.Count)
                break;

            smd = list[i];//排序

            m_recentAchvList.Add(smd);

            go = m_recentGrid.transform.GetChild(i).gameObject;
            adti = CheckAndAddComp<AchvDetailTableItem>(go);
            ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(smd.Id);

            // An entry whose id has no table row keeps whatever the reused child showed before.
            if (ab != null)
            {
                adti.Init(i, ab, RecentTableItemOnClick, OpenSharePanel);
                adti.SMDData = smd;
            }
        }

        if (list.Count > 0)
        {
            m_recentGrid.Reposition();//重新刷新底

            // The scroll view is reset only the first time or after a recent row was collapsed.
            // The origin saved here is the base for the spring target in RecentTableItemOnClick.
            if (m_isNeedScrollViewResetPosit || !m_isRecentScrollViewInited)
            {
                m_isRecentScrollViewInited = true;
                m_isNeedScrollViewResetPosit = false;
                m_recentScrollView.ResetPosition();
                m_recentScrollViewOrgPos = m_recentScrollView.transform.localPosition;
            }
        }
    }

    /// <summary>
    /// The summary panel and the subclass detail panel are never shown together.
    /// </summary>
    private void ShowTotalPanel(bool isShow) 
    {
        m_totalDetailPanel.SetActive(isShow);
        m_subDetailPanel.SetActive(!isShow);
    }

    //主类列表函数
    private void MainClassTableItemBtnOnClick(GameObject go)
    {
        AchvMainTypeTableItemBtn item = CheckAndAddComp<AchvMainTypeTableItemBtn>(go);

        int selectedChildNum = m_subGrid.transform.childCount;

        NGUITools.DestroyChildren(m_subGrid.transform);

        if (m_currentSelectBtn == item) 
        {
            if (m_currentSelectBtn.Selected)//按钮处理
            {
                m_currentSelectBtn.Selected = false;
                if (m_currentSelectBtn.Index != 0)
                {
                    m_currentSelectBtn.DownArrow();
                    m_mainGrid.Reposition();

                    // Only the last two buttons, and only when the view has scrolled past 100
                    // units, spring back. The distance is half the removed sub grid height plus
                    // 20. For example, 4 subclasses at cellHeight 60 give 4 * 60 / 2 + 20 = 140.
                    if (m_currentSelectBtn.Index >= m_mainGrid.transform.childCount - 2 && m_leftScrollView.panel.clipOffset.y <= -100.0f)
                    {
                        m_currentSelectBtn.IsSpringUp = false;
                        Vector3 tempv = m_leftScrollView.transform.localPosition - new Vector3(0, selectedChildNum * m_subGrid.cellHeight / SPRINT_OFFSET + 20.0f,0);
                        // The very last button returns straight to the saved origin. Other buttons
                        // use the computed position, but never go above the origin.
                        if (m_currentSelectBtn.Index == m_mainGrid.transform.childCount - 1)
                        {
                            SpringPanel.Begin(m_leftScrollView.gameObject, m_orgMainScrollViewPos, 10.0f);
                        }
                        else
                        {
                            if (tempv.y < m_orgMainScrollViewPos.y)
                                SpringPanel.Begin(m_leftScrollView.gameObject, m_orgMainScrollViewPos, 10.0f);
                            else
                                SpringPanel.Begin(m_leftScrollView.gameObject, tempv, 10.0f);
                        }
                    }
                }

                
                return;
            }
        }
        else
        {
            //过滤状态
            m_currentSelectSubItemIndex = -1;

            m_currentSelectBtn.ShowSelectedBtn(false);//按钮处理
            if (m_currentSelectBtn.Selected)
            {
                m_currentSelectBtn.Selected = false;
                m_currentSelectBtn.DownArrow();
                m_mainGrid.Reposition();
                if (m_leftScrollView.panel.clipOffset.y <= -200.0f)
                {
                    m_leftScrollView.ResetPosition();
                }
            }
         
        }
        
        item.Selected = true;
        ResetSelectedSubGridPosit();


        m_lastSelectBtn = m_currentSelectBtn;
        m_currentSelectBtn = item;
        // Only the summary button uses the pressed look. Class buttons show their state with the
        // arrow instead.
        m_currentSelectBtn.ShowSelectedBtn(item.Index == 0);//总成就按钮陷入
        if (item.Index == 0)//总成就
        {
            ShowTotalPanel(true);
            FillRecentScrollView();
        }
        AddAndProcessCoroutine(delayCall());
    }

    /// <summary>
    /// Runs after a delay, once the sub grid's destroyed children are gone. For a class button it
    /// creates one subclass button per id in SubClassIDList up to the -1 end marker, places the sub
    /// grid under the selected button and pushes the later main buttons down to make room.
    /// </summary>
    IEnumerator delayCall()
    {
        yield return FRAMES_TO_DELAY;
        if (m_currentSelectBtn.Index != 0)//不是总成就
        {
            m_subTypeBtnList.Clear();
            m_currentSelectBtn.UpArrow();

            Tab_AchievementClass ac = DataInstance<Tab_AchievementClass>.Instance.GetDataById(m_currentSelectBtn.Index);

            int achvSubCount = 0;
            for (int i = 0; i < ac.SubClassIDList.Count; i++)
            {
                if (ac.SubClassIDList[i] == -1)
                    break;

                achvSubCount++;

                Tab_AchievementSubClass asc = DataInstance<Tab_AchievementSubClass>.Instance.GetDataById(ac.SubClassIDList[i]);

                GameObject go = NGUITools.AddChild(m_subGrid.gameObject, m_prfbSubTypeTableItem);
                AchvSubTypeTableItemBtn subBtn = CheckAndAddComp<AchvSubTypeTableItemBtn>(go);
                m_subTypeBtnList.Add(subBtn);
                subBtn.m_as = asc;
                subBtn.SetNameLabel(asc.Name);//分类名：OK 攻守击 。。。
                subBtn.MainClassId = m_currentSelectBtn.Index;//主类ID
                subBtn.SubClassId = ac.SubClassIDList[i];//子类ID
                subBtn.Index = i;
                if (i == m_currentSelectSubItemIndex)
                {
                    subBtn.Selected = true;
                    m_currentSelectSubItem = subBtn;
                }
                else
                {
                    subBtn.Selected = false;
                }
                UIEventListener.Get(subBtn.rootObj).onClick = SubClassTableItemOnClick;
            }

            m_subGrid.Reposition();

            if (m_subGrid.transform.childCount > 0)//默认选中第一个成就类别
            {
                // Clicking the first subclass fills the right panel at once.
                // SubClassTableItemOnClick ignores it if that button is already the current
                // subclass.
                SubClassTableItemOnClick(m_subGrid.transform.GetChild(0).gameObject);
            }

            // The sub grid sits (Index + 1) rows below the button's parent plus 1.5. For example,
            // Index 2 with cellHeight 50 gives 3 * -50 + 1.5 = -148.5.
            m_subGrid.transform.localPosition = m_currentSelectBtn.rootTransform.parent.localPosition + new Vector3(0, (m_currentSelectBtn.Index + 1) * -m_mainGrid.cellHeight + 1.5f, 0);

            // The gap opened below the selected class. For example, 3 subclasses at cellHeight 40
            // push the later buttons down by 121. m_mainGrid.Reposition on collapse puts them
            // back.
            float separateLen = achvSubCount * m_subGrid.cellHeight + 1.0f;

            for (int i = m_currentSelectBtn.Index + 1; i < m_mainGrid.transform.childCount; i++)
            {
                m_mainGrid.transform.GetChild(i).transform.localPosition -= new Vector3(0, separateLen, 0);
            }

            // For the last two buttons near the top of the view, the scroll view springs up by
            // half the sub grid height plus 20, so the new subclasses come into view. IsSpringUp
            // records this.
            if (m_currentSelectBtn.Index >= m_mainGrid.transform.childCount - 2 && m_leftScrollView.panel.clipOffset.y >= -120.0f)//最后两个子项，弹性修正
            {
                m_currentSelectBtn.IsSpringUp = true;
                Vector3 tempv = m_leftScrollView.transform.localPosition + new Vector3(0, m_subGrid.transform.childCount * m_subGrid.cellHeight / SPRINT_OFFSET + 20.0f,0);
                SpringPanel.Begin(m_leftScrollView.gameObject, tempv, 10.0f);//自动下移一定距离
            }

            CheckHints();
        }
    }

    /// <summary>
    /// 获取子类别成就列表
    /// </summary>
    /// <param name="asc"></param>
    /// <returns></returns>
    private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> GetSubAchvList(Tab_AchievementSubClass asc,out int achvedPointSum)
    {
        achvedPointSum = 0;
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> goalList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();

        if (asc == null)
            return goalList;
        Tab_AchievementBase ab; 

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData smd;
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> achvList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> unachvList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();

        for (int i = 0; i < m_honorData.AchievementData.Count; i++)
        {
            smd = m_honorData.AchievementData[i];
            ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(smd.Id);
            if (ab != null && ab.ClassID != -1 && ab.ShowAtClient && ab.SubClassID == asc.ID)
            {
                if (smd.Status >= 1)
                {
                    achvedPointSum += ab.AchievementPoint;
                    achvList.Add(smd);
                }
                else
                {
                    unachvList.Add(smd);
                }
            }
        }

        //排序
        achvList = achvList.OrderBy(x => x.Status).ThenBy(x=>x.Id).ToList();
        goalList.AddRange(achvList);

        // Placeholders are checked only for a table row, class -1 and duplicates; ShowAtClient is
        // not tested on this path.
        for (int i = 0; i < asc.AchievementIDList.Count; i++)
        {
            if (asc.AchievementIDList[i] == -1)
                break;
            ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(asc.AchievementIDList[i]);

            if (ab != null && ab.ClassID != -1 && !IsAchvExist(goalList, asc.AchievementIDList[i]) && !IsAchvExist(unachvList, asc.AchievementIDList[i]))
            {
                smd = new SMDAchievementUnitData();
                smd.Id = asc.AchievementIDList[i];
                smd.Progress = 0L;
                smd.Status = 0;
                unachvList.Add(smd);
            }
        }

        unachvList = unachvList.OrderBy(x => x.Id).ToList();
        goalList.AddRange(unachvList);

        achvList.Clear();
        unachvList.Clear();

        achvList = null;
        unachvList = null;

        return goalList;
    }

    /// <summary>
    /// Linear search by Id. A null list counts as not found.
    /// </summary>
    private bool IsAchvExist(List<SMDAchievementUnitData> list, int achvId)
    {
        if (list == null)
            return false;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Id == achvId)
                return true;
        }

        return false;
    }

    /// <summary>
    /// The denominator for the subclass bar: the points of every table achievement in the subclass
    /// up to the -1 marker, whatever the player's progress.
    /// </summary>
    private int GetSubClassAchvPointSum(Tab_AchievementSubClass asc)
    {
        if (asc == null)
            return 0;

        int sum = 0;

        Tab_AchievementBase ab;
        for (int i = 0; i < asc.AchievementIDList.Count; i++ ) 
        {
            if (asc.AchievementIDList[i] == -1)
                break;
            ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(asc.AchievementIDList[i]);
            sum += ab.AchievementPoint;
        }

        return sum;
    }

    //子类别表格
    private void SubClassTableItemOnClick(GameObject go)
    {
        AchvSubTypeTableItemBtn item = CheckAndAddComp<AchvSubTypeTableItemBtn>(go);

        if (item == m_currentSelectSubItem)
            return;

        if (m_currentSelectSubItem != null)
            m_currentSelectSubItem.Selected = false;

        m_subClassId = item.SubClassId;

        m_subAchvedPointSum = 0;

        Tab_AchievementSubClass asc = DataInstance<Tab_AchievementSubClass>.Instance.GetDataById(m_subClassId);
        m_subAchvList = GetSubAchvList(asc, out m_subAchvedPointSum);
        SeperateList(m_subAchvList);

        m_subAllPointSum = GetSubClassAchvPointSum(asc);

        m_subTypeNameLabel.text = item.GetNameLabelTxt();
        item.SetNameLabel(asc.Name);//点亮下方选项卡

        // A 0/0 ratio becomes NaN in float math and is shown as 0. For example, 30 of 120 points
        // gives 0.25 and the label "30/120".
        float temp = m_subAchvedPointSum * 1.0f / m_subAllPointSum;
        if (float.IsNaN(temp))
        {
            temp = 0.0f;
        }
        m_subProgressBar.value = temp;
        StringBuilder m_sb = new StringBuilder();

        m_sb.Append(m_subAchvedPointSum).Append("/").Append(m_subAllPointSum);
        m_subTypeProgressValueLabel.text =  m_sb.ToString();

        item.Selected = true;
        m_currentSelectSubItem = item;
        m_currentSelectSubItemIndex = item.Index;
        ShowTotalPanel(false);
        InitRightScrollView(m_filterBtnLabel.text);

        m_sb = null;
    }

    /// <summary>
    /// Refills both buckets from the list. Any Status other than 0 counts as achieved.
    /// </summary>
    private void SeperateList(List<SMDAchievementUnitData> list)
    {
        if (list == null)
            return;

        m_doubleList[0].Clear();
        m_doubleList[1].Clear();

        SMDAchievementUnitData smd;

        for (int i = 0; i < list.Count; i++)
        {
            smd = list[i];
            if (smd.Status == 0)
            {
                m_doubleList[0].Add(smd);
            }
            else
            {
                m_doubleList[1].Add(smd);
            }
        }
    }

    /// <summary>
    /// Compares against the localized strings set in Awake, so the filter label must hold exactly
    /// one of them.
    /// </summary>
    private ePopListIndex GetPopListIndexByName(string sName)
    {
        if (sName == STRING_ALL)
            return ePopListIndex.All;
        else if (sName == STRING_UNACHIEVED)
            return ePopListIndex.UnAchieved;
        else if (sName == STRING_ACHIEVED)
            return ePopListIndex.Achieved;

        return ePopListIndex.Unknown;
    }

    //重置右边成就条展开的子类位置
    private void ResetSelectedSubGridPosit()
    {
        if (m_lastSelectedItem != null)
        {
            m_lastSelectedItem.Selected = false;
            UIGrid grid;//拖尾越界
            if (m_lastSelectedItem.rootTransform.parent == m_recentGrid.transform)
            {
                grid = m_recentGrid;
                m_isNeedScrollViewResetPosit = true;
            }
            else
            {
                grid = m_rightGrid;
            }

            ControlBehindItemsPosition(false, grid, m_lastSelectedItem.Index);//伸缩

            if (m_lastSelectedItem.rootTransform.parent == m_recentGrid.transform &&//拖尾复现
                m_recentGrid.transform.childCount >= MAX_RECENT_SHOW_ITEM_COUNT &&
                m_lastSelectedItem.Index >= 2 &&
                m_lastSelectedItem.Index == m_recentGrid.transform.childCount - 1)
            {
                SpringPanel.Begin(m_recentScrollView.gameObject, m_recentScrollViewShinkPos, 7.0f);//复现
            }
            m_lastSelectedItem = null;
        }
    }

    //初始化右边滚动条
    private void InitRightScrollView(string filter)
    {
        ePopListIndex pli = GetPopListIndexByName(filter);
        if (pli == ePopListIndex.Unknown)
            return;

        int childCount = m_rightGrid.transform.childCount;

        m_rightScrollTableList.Clear();

        Tab_AchievementSubClass asc = DataInstance<Tab_AchievementSubClass>.Instance.GetDataById(m_subClassId);

        if (asc == null)
            return;
        AchvDetailTableItem adti = null;

        GameObject go;

        Tab_AchievementBase ab;
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData smd;
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> listForShow;
        
        if (pli == ePopListIndex.All)
        {
            // All shows m_subAchvList itself, so its order is the achieved-then-unachieved order
            // from GetSubAchvList.
            listForShow = m_subAchvList;
        }
        else
        {
            listForShow = m_doubleList[(int)pli];
        }

        ResetSelectedSubGridPosit();

        int nRemain = listForShow.Count - m_rightGrid.transform.childCount;
        if (nRemain > 0)
        {
            //动态添加
            for (int i = 0; i < nRemain; i++)
            {
                go = NGUITools.AddChild(m_rightGrid.gameObject, m_prfbAchvDetailTableItem);
                // A new row is placed at the next free slot, (childCount - 1) rows down, before
                // Reposition runs.
                go.transform.localPosition = new Vector3(0, -1 * (m_rightGrid.transform.childCount - 1) * m_rightGrid.cellHeight);

            }
        }
        else if (nRemain < 0)
        {
            for (int i = listForShow.Count; i < m_rightGrid.transform.childCount; i++)
            {
                GameObject.Destroy(m_rightGrid.transform.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < listForShow.Count; i++)
        {
            smd = listForShow[i];
            if (i < m_rightGrid.transform.childCount)
            {
                go = null;

                // Rows beyond the subclass's table id count, or at a -1 marker, are hidden instead
                // of initialised.
                if (i >= asc.AchievementIDList.Count || asc.AchievementIDList[i] == -1)
                {
                    go = m_rightGrid.transform.GetChild(i).gameObject;
                    if (go != null)
                        go.SetActive(false);
                    continue;
                }

                go = m_rightGrid.transform.GetChild(i).gameObject;
                adti = CheckAndAddComp<AchvDetailTableItem>(go);
                m_rightScrollTableList.Add(adti);
                ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(smd.Id);
                adti.Init(i, ab, RightTableItemOnClick, OpenSharePanel);
                adti.SMDData = smd;

            }
        }

        // An empty filtered list shows a tip for the unachieved or achieved filter only. An empty
        // All list shows nothing.
        if (listForShow.Count == 0)
        {
            string msg = "";
            if (filter == STRING_UNACHIEVED)//暂无未成就
            {
                msg = StrDictionary.GetClientDictionaryString("#{7002}");
            }
            else if (filter == STRING_ACHIEVED)//暂无已成就
            {
                msg = StrDictionary.GetClientDictionaryString("#{7003}");
            }
            if (msg != "")
            {
                MessageTipManager.ShowTips(msg);
            }
        }

        m_rightGrid.Reposition();//重新刷新底
        m_rightScrollView.ResetPosition();

        m_rightScrollViewOrgPos = m_rightScrollView.transform.localPosition;
    }

    /// <summary>
    /// Flips m_isDownArrow and turns the arrow to match. OnClosePopScrollableDropListUI forces it
    /// back to down.
    /// </summary>
    private void CheckArrowState() 
    {
        if (m_isDownArrow)
        {
            m_isDownArrow = false;
            UpArrow();
        }
        else 
        {
            m_isDownArrow = true;
          DownArrow();
        }
    }

    //过滤状态点击函数
    public void PopupListOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        CheckArrowState();//改变下拉列表状态

        PopScrollableDropList comp = (PopScrollableDropList)CheckAndAddComp(m_popScrollableDropList, typeof(PopScrollableDropList));
        if (comp.IsOnShow())//页面已经开启
        {
            comp.CloseUI();
            return;
        }
        UIAnimationUtil.AddPopUIAnimation(2, m_popScrollableDropList.gameObject);
        comp.ShowUI(m_dropListItems, DropListItemOnClick, OnClosePopScrollableDropListUI, false);
    }

    //最新界面
    private void RecentTableItemOnClick(GameObject go) 
    {
        AchvDetailTableItem item = CheckAndAddComp<AchvDetailTableItem>(go);

        if (m_lastSelectedItem != null)
        {
            m_lastSelectedItem.Selected = false;//重置  
            ControlBehindItemsPosition(false, m_recentGrid,m_lastSelectedItem.Index);//伸缩

            if(m_recentGrid.transform.childCount >= MAX_RECENT_SHOW_ITEM_COUNT &&
               m_lastSelectedItem.Index >= 2 &&
               m_lastSelectedItem.Index == m_recentGrid.transform.childCount - 1)
            {
                SpringPanel.Begin(m_recentScrollView.gameObject, m_recentScrollViewShinkPos, 7.0f);//复现
            }

            if (m_lastSelectedItem == item)
            {
                m_lastSelectedItem = null;
                return;
            }
        }

        item.Selected = true;//点亮展开
        ControlBehindItemsPosition(true, m_recentGrid,item.Index);
        m_lastSelectedItem = item;

        // Expanding the last recent row, when there are at least two rows and its Index is 2 or
        // more, springs the view up so it stays visible. The target is origin + (childCount - 2) *
        // cellHeight - 15; with 5 rows at cellHeight 100 that is origin + 285. The current
        // position is saved for the collapse.
        if (m_recentGrid.transform.childCount >= MAX_RECENT_SHOW_ITEM_COUNT &&
            item.Index >= 2 &&
            item.Index == m_recentGrid.transform.childCount - 1)
        {
            m_recentScrollViewShinkPos = m_recentScrollView.transform.localPosition;
            Vector3 target = m_recentScrollViewOrgPos + new Vector3(0, (m_recentGrid.transform.childCount - MAX_RECENT_SHOW_ITEM_COUNT) * m_recentGrid.cellHeight) + new Vector3(0,-15.0f);
            SpringPanel.Begin(m_recentScrollView.gameObject, target, 10.0f);
        }
    }

    /// <summary>
    /// 控制之后 Item 的位置
    /// </summary>
    /// <param name="isExtend"></param>
    /// <param name="grid"></param>
    /// <param name="currentIndex"></param>
    private void ControlBehindItemsPosition(bool isExtend, UIGrid grid,int currentIndex)
    {
        int val = isExtend ? -1 : 1;
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (i > currentIndex)
            {
                grid.transform.GetChild(i).localPosition += (float)val * new Vector3(0, AchvDetailTableItem.HEIGHT_DIFF, 0);
            }
        }
    }

    //右边滚动条
    private void RightTableItemOnClick(GameObject go)
    {
        AchvDetailTableItem item = CheckAndAddComp<AchvDetailTableItem>(go);

        if (m_lastSelectedItem != null)
        {
            m_lastSelectedItem.Selected = false;//重置  
            ControlBehindItemsPosition(false, m_rightGrid, m_lastSelectedItem.Index);//伸缩

            if (m_rightGrid.transform.childCount >= MAX_SHOW_ITEM_COUNT &&
                m_lastSelectedItem.Index == m_rightGrid.transform.childCount - 1)
            {
                SpringPanel.Begin(m_rightScrollView.gameObject, m_rightScrollViewShinkPos, 7.0f);
            }

            if (m_lastSelectedItem == item)
            {
                m_lastSelectedItem = null;
                return;
            }
        }

        item.Selected = true;//点亮展开
	    ControlBehindItemsPosition(true, m_rightGrid, item.Index);
        m_lastSelectedItem = item;

        // With spring on and at least MAX_SHOW_ITEM_COUNT rows, expanding the last row scrolls to
        // origin + (childCount - 5) * cellHeight + 130. For example, 8 rows at cellHeight 100 give
        // origin + 430.
        if (m_isLastItemNeedSpring && m_rightGrid.transform.childCount >= MAX_SHOW_ITEM_COUNT &&
            item.Index == m_rightGrid.transform.childCount - 1)
        {
            m_rightScrollViewShinkPos = m_rightScrollView.transform.localPosition;
            Vector3 target = m_rightScrollViewOrgPos + new Vector3(0, (m_rightGrid.transform.childCount - MAX_SHOW_ITEM_COUNT) * m_rightGrid.cellHeight) + new Vector3(0, 130.0f);
            SpringPanel.Begin(m_rightScrollView.gameObject, target, 10.0f);
        }
    }

    /// <summary>
    /// 将分享面板打开
    /// </summary>
    /// <param name="go"></param>
    private void OpenSharePanel(GameObject go) //分享按钮打开面板
    {
        if (go == null)
            return;

        AchvDetailTableItem item = CheckAndAddComp<AchvDetailTableItem>(go);
        if (item == null)
            return;

        m_currentShareItem = item;

        m_sharePanel.SetActive(true);

        GameObject main = m_sharePanel.transform.Find("Main").gameObject;

        // Channel buttons ChannelBtn_0 to ChannelBtn_3 get their labels and click handler once per
        // panel instance, guarded by m_isInitShareEvent.
        if (!m_isInitShareEvent)
        {
            m_isInitShareEvent = true;

            GameObject go2;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= 3; i++)
            {
                sb.Remove(0, sb.Length);
                sb.Append("ChannelBtn_").Append(i);
                go2 = main.transform.Find(sb.ToString()).gameObject;
                go2.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + (1667018 + i) + "}");//世界、帮派等
                UIEventListener.Get(go2).onClick = ChatChnBtnOnClick;
            }
        }

        //计算主体位置
        UIScrollView sv = null;
        UIGrid grid = null;

        // Whichever panel is active tells which list the row belongs to.
        if (m_totalDetailPanel.activeSelf)
        {
            sv = m_recentScrollView;
            grid = m_recentGrid;
        }
        else
        {
            sv = m_rightScrollView;
            grid = m_rightGrid;
        }

        //主体显示为item位置加按钮偏移再往右下角(100,70)移动
        main.transform.localPosition = sv.transform.parent.transform.localPosition + sv.transform.localPosition + grid.transform.localPosition
                                       + go.transform.localPosition + item.m_shareBtn.transform.localPosition + new Vector3(100.0f,70.0f,0);
                                      
        // The popup's y is kept at -60 or above, so rows low in the list do not push it further
        // down.
        if(main.transform.localPosition.y<-60.0f)
            main.transform.localPosition = new Vector3(main.transform.localPosition.x,-60.0f,main.transform.localPosition.z);
    }

    /// <summary>
    /// Maps the clicked channel button's name to a chat channel, with World for any unmatched name.
    /// It then builds the share data from the row saved by OpenSharePanel and sends it. The popup
    /// closes before anything else, even when go is null.
    /// </summary>
    private void ChatChnBtnOnClick(GameObject go) 
    {
        CloseSharePanel();

        if (go == null)
            return ;

        EChannalType chnType = EChannalType.EChannalType_World;

        UILabel lb = go.transform.Find("Label").GetComponent<UILabel>();
        switch (go.name)
        {
            case "ChannelBtn_0"://世界
                chnType = EChannalType.EChannalType_World;
                break;
            case "ChannelBtn_1"://帮会
                chnType = EChannalType.EChannalType_Gang;
                break;
            case "ChannelBtn_2"://队伍
                chnType = EChannalType.EChannalType_Team;
                break;
            case "ChannelBtn_3"://婚姻
                chnType = EChannalType.EChannalType_Marry;
                break;
        }
    
        AchieveParams param = new AchieveParams();
        param.Id = m_currentShareItem.m_ab.ID;
        param.OwnerName = Singleton<ObjManager>.GetInstance().MainPlayer.BaseAttr.RoleName;
        param.AchvedTime = m_currentShareItem.SMDData.AchieveTime;

        SendMsgToChatChn(chnType, lb.text, param);
    }

    /// <summary>
    /// 将分享面板关闭
    /// </summary>
    private void CloseSharePanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        m_sharePanel.SetActive(false);
    }

    /// <summary>
    /// Hides the share panel like CloseSharePanel, but without the sound.
    /// </summary>
    private void OnCloseSharePanelFinished()
    {
        m_sharePanel.SetActive(false);
    }

    // 分享界面背景Bg Click
    public void SharePanelMaskOnClick()
    {
        CloseSharePanel();
    }

   
    
    /// <summary>
    /// 计算汇总值
    /// </summary>
    private void CalcSpecifyProgress(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> list)
    {
        m_myTotalProgress = 0;
        Tab_AchievementBase ab;
 
        if (m_subAllProgress != null)
        {
            for (int i = 0; i < m_subAllProgress.Length; i++)
            {
                m_subAllProgress[i] = 0;
            }
        }

        for (int j = 0; j < list.Count; j++)
        {
            ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(list[j].Id);
            if (ab != null && ab.ShowAtClient && ab.ClassID != -1)
            {
                if (ab.ClassID >= 1 && ab.ClassID <= MAX_ACHV_SUB_KIND)
                {
                    m_subAllProgress[ab.ClassID - 1] += ab.AchievementPoint;
                }
                m_myTotalProgress += ab.AchievementPoint;
            }
        }
    }

    /// <summary>
    /// Handler for AchieveDataUpdated and the last step of Init. It refreshes the recent list, the
    /// total bar and every class bar, and raises the outside reward indicators while HonorData
    /// still reports rewards to collect.
    /// </summary>
    private void UpdatePanelByAchvList()
    {
        FillRecentScrollView();

        List<SMDAchievementUnitData> list = m_honorData.GetAchvedList();//传进更新好的

        CalcSpecifyProgress(list);//计算

        UpdateTotalProgress(m_myTotalProgress);//进度

        for (int i = 0; i < MAX_ACHV_SUB_KIND; i++)
        {
            UpdateSubProgress(i + 1, m_subAllProgress[i]);
        }

        if (!m_honorData.IsNoMoreAchvReward())
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.UI_ExTB_NTF_AchievementIcon, true);
            CEventManager.Instance.FireEvent<bool>(EEventType.Personal_Info_Operation_Active_Hint, true);
            CEventManager.Instance.FireEvent<bool, bool>(EEventType.Show_RedPoint, true, true);
        }

        CheckHints();
    }

    /// <summary>
    /// The total bar's maximum: the sum of CountPoint over class ids 1 to MAX_ACHV_SUB_KIND.
    /// </summary>
    private int GetMaxTotalProgress()
    {
        Tab_AchievementClass ac;
        int sum = 0;
        for (int i = 0; i < MAX_ACHV_SUB_KIND; i++) 
        {
            ac = DataInstance<Tab_AchievementClass>.Instance.GetDataById(i+1);
            sum += ac.CountPoint;
        }

        return sum;
    }

    private void UpdateTotalProgress(int value)
    {
        int nMax = GetMaxTotalProgress();
        StringBuilder sb = new StringBuilder();
        sb.Append(value).Append("/").Append(nMax);
        m_myAchvTotalPointLabel.text = sb.ToString();
        
        // NaN from a zero maximum with zero points is shown as 0.
        float temp = value * 1.0f / nMax;
        if (float.IsNaN(temp))
        {
            temp = 0.0f;
        }
        m_myAchvTotalPointSliderBar.value = temp;

        sb = null;
    }

    //子类进度条
    private void UpdateSubProgress(int classId,int value)
    {
        Tab_AchievementClass ac;
        StringBuilder sb = new StringBuilder();
        sb.Append("Item_").Append(classId - 1).Append("/ValueLabel");
        UILabel lb = m_subTypeContainer.transform.Find(sb.ToString()).GetComponent<UILabel>();
        ac = DataInstance<Tab_AchievementClass>.Instance.GetDataById(classId);

        sb.Remove(0, sb.Length);
        sb.Append(value).Append("/").Append(ac.CountPoint);

        lb.text = sb.ToString();

        float temp = value * 1.0f / ac.CountPoint;
        if (float.IsNaN(temp))
        {
            temp = 0.0f;
        }

        sb.Remove(0, sb.Length);
        sb.Append("Item_").Append(classId - 1).Append("/Progress");
        UISlider slider = m_subTypeContainer.transform.Find(sb.ToString()).GetComponent<UISlider>();
        if (slider != null) 
        {
            slider.value = temp;
        }

        sb = null;
    }

    /// <summary>
    /// Handler for AchieveHasDraw. Matching right-list rows are set to Status 2 and show their
    /// share button. The recent list is rebuilt only while the summary is selected, and the hints
    /// are then recomputed.
    /// </summary>
    private void UpdateDrawAchvData(int achvId) 
    {
        AchvDetailTableItem smd;

        for (int i = 0; i < m_rightGrid.transform.childCount; i++) 
        {
            Transform item = m_rightGrid.transform.GetChild(i);
            if (item == null)
                continue;

            smd = item.GetComponent<AchvDetailTableItem>();
            if (smd.SMDData != null && smd.SMDData.Id == achvId)//还要检查是否分享可见
            {
                smd.SMDData.Status = 2;
                smd.ShowShareBtn();
            }
        }

        if (m_currentSelectBtn.Index == 0)//还要检查是否分享可见
        {
            FillRecentScrollView();//刷新
        }

        CheckHints();//更新提示
    }

    //分享出去
    private void SendMsgToChatChn(EChannalType type, string chnName, AchieveParams param)
    {
        Tab_AchievementBase ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(param.Id);
        if (ab == null)
            return;

        if (!GameManager.gameManager.ChatManager.CanSendChatMessage(type))
            return;

        MessageTipManager.ShowTips(7001, new object[] { chnName });

        UrlData ud = ChatTool.CreateUrlData(ab.Name, 0,
            EChatUrlType.EChatUrlType_Achieve, new string[3] { param.Id.ToString(), param.OwnerName, param.AchvedTime.ToString() });
        
        CG_ChatSendMsg msg = new CG_ChatSendMsg();
        msg.MsgType = (int)type;
        
        msg.Message = ud.ShowStr;
        msg.UrlData.Add(ud);
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Turns off the red point on every main and subclass button, so CheckHints starts from a clean
    /// state.
    /// </summary>
    private void ResetHints()
    {
        //一级
        GameObject go;
        for (int i = 0; i < m_mainGrid.transform.childCount; i++)
        {
            go = m_mainGrid.transform.GetChild(i).gameObject;
            if (go == null)
                continue;

            AchvMainTypeTableItemBtn btn = CheckAndAddComp<AchvMainTypeTableItemBtn>(go);

            if (btn != null)
            {
                btn.ShowRedPoint(false);
            }
        }

        //二级
        for (int i = 0; i < m_subGrid.transform.childCount; i++)
        {
            go = m_subGrid.transform.GetChild(i).gameObject;
            if (go == null)
                continue;

            AchvSubTypeTableItemBtn btn = CheckAndAddComp<AchvSubTypeTableItemBtn>(go);

            if (btn != null)
            {
                btn.ShowRedPoint(false);
            }
        }
    }

    /// <summary>
    /// Recomputes red points from HonorData's list of achieved entries whose reward is not yet
    /// collected. Each entry lights the main button at child ClassID (child 0 is the summary) and
    /// any current subclass button with its SubClassID. Last, the summary button's point is set
    /// only from whether a recent row has Status 1, overriding what the loop set there.
    /// </summary>
    private void CheckHints()
    {
        ResetHints();

        Tab_AchievementBase ab;
        AchvSubTypeTableItemBtn subBtn;

        Transform trans;
        AchvDetailTableItem item;
        bool isRecentNeedHint = false;

        foreach (Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData smd in m_honorData.GetAchvedButNotDrawList())
        {
            ab = DataInstance<Tab_AchievementBase>.Instance.GetDataById(smd.Id);

            if (ab != null && ab.ClassID >= 0)
            {
                if (ab.ClassID < m_mainGrid.transform.childCount)
                {
                    //主类成就
                    trans = m_mainGrid.transform.GetChild(ab.ClassID);
                    if (trans == null)
                        continue;

                    AchvMainTypeTableItemBtn mainBtn = CheckAndAddComp<AchvMainTypeTableItemBtn>(trans.gameObject);

                    mainBtn.ShowRedPoint(true);
                }

                //子类成就
                for (int i = 0; i < m_subGrid.transform.childCount; i++)
                {
                    Transform t = m_subGrid.transform.GetChild(i);
                    subBtn = CheckAndAddComp<AchvSubTypeTableItemBtn>(t.gameObject);
                    if (subBtn.SubClassId == ab.SubClassID)
                    {
                        subBtn.ShowRedPoint(true);
                    }
                }
            }
        }

        //右边顶端处理
        for (int i = 0; i < m_recentGrid.transform.childCount; i++)
        {
            trans = m_recentGrid.transform.GetChild(i);
            if (trans == null)
                continue;

            item = CheckAndAddComp<AchvDetailTableItem>(trans.gameObject);
      
            if (item.SMDData != null && item.SMDData.Status == 1)
            {
                isRecentNeedHint = true;
                break;
            }
        }

        GameObject totalTab = m_mainGrid.transform.GetChild(0).gameObject;
        if (totalTab != null)
        {
            AchvMainTypeTableItemBtn mtBtn = CheckAndAddComp<AchvMainTypeTableItemBtn>(totalTab);
            if (mtBtn != null)
                mtBtn.m_redPoint.SetActive(isRecentNeedHint);
        }
    }

    /// <summary>
    /// Registers the handlers for data updates, reward collection and hint refreshes. Each must be
    /// removed in HandleOnDisable, or it will keep calling a disposed panel.
    /// </summary>
    private void HandleOnEnable(string str) 
    {
        if (!IsEqualObjName(str))
            return;

        m_isLastItemNeedSpring = true;

        CEventManager.Instance.RegisterEvent(EEventType.AchieveDataUpdated, UpdatePanelByAchvList);
        CEventManager.Instance.RegisterEvent<int>(EEventType.AchieveHasDraw, UpdateDrawAchvData);
        CEventManager.Instance.RegisterEvent(EEventType.UpdatePlayerInfoHints, CheckHints);
    }

    private void HandleOnDisable(string str) 
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.AchieveDataUpdated, UpdatePanelByAchvList);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.AchieveHasDraw, UpdateDrawAchvData);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdatePlayerInfoHints, CheckHints);

        // The subclass buttons are destroyed here, so the next Init or main class click starts
        // with an empty sub grid.
        NGUITools.DestroyChildren(m_subGrid.transform);
    }

    /// <summary>
    /// Unregisters the events and drops the filter strings and buckets. Any later call into the
    /// filter code would then use null strings and buckets.
    /// </summary>
    public override void Dispose() 
    {
        HandleOnDisable(rootObj.name);
        STRING_ACHIEVED = null;
        STRING_UNACHIEVED = null;
        STRING_ALL = null;
        m_dropListItems.Clear();
        m_doubleList = null;
    }
}
