/*
 * Drives a panel that levels up one target item by consuming other bag items as material. The left
 * side shows the target's level, experience bar and attributes. The right side is a scrolling
 * four-column grid of the other bag items, filtered by type and part. Awake binds widgets by fixed
 * list positions and registers event handlers, and InitShow sets the target and fills the grid.
 * Each pick goes through OnItemClick, which updates the shared selection list and frame
 * dictionary, then ShowExp re-simulates the level chain to preview the result. The level-up button
 * can pass through up to two confirmation boxes before ConfirmLevelUp sends the request, and
 * OnLevelUpSuccess redraws from the unit it receives.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class BenYuanQiangHuaPanel : ComponentBase
{
    [HeaderAttribute("Left Part")]
    private UISprite m_QualityBg;

    private UILabel m_TargetName;
    private UILabel m_TargetScore;
    private UILabel m_CurrLv;
    private UILabel m_NextLv;
    private UILabel m_TipLabel;
    private UILabel m_Exp;
    private UILabel m_CountLabel;
    private UILabel m_DoubleCostCountLabel;
    private UILabel m_DoubleTipLabel;
    private UILabel m_CountTipLabel;
    private UILabel[] m_CurrAttrs;
    private UILabel[] m_NextAttrs;
    private BenYuanItemCtrl m_TargetItem;
    private UIScrollView m_ScrollView;
    private UICustomWrapContent m_WrapContent;
    private UISlider m_ExpSlider;
    private UISlider m_ExpSliderAdded;
    private GameObject m_LvArrow;
    private GameObject m_TypePanel;
    private GameObject m_PartPanel;
    private GameObject m_SelectAllCheck;
    private GameObject m_TypeButton;
    private GameObject m_PartButton;
    private GameObject m_DoubleCostCheck;
    private GameObject m_NormalCost;
    private GameObject m_DoubleCost;
    private GameObject m_LevelUpBtn;
    private GameObject m_StepUpBtn;
    private GameObject m_EffectParent;
    private GameObject[] m_ArrowSprites;
    private GameObject[] m_EffectPoints;

    /// <summary>
    /// Row width of the grid. The bag is chunked into lists of this many items, and each row object
    /// is expected to have this many child cells.
    /// </summary>
    private int BAG_COLUMNS = 4;
    /// <summary>
    /// Only used to size the scroll: 500 / 4 gives 125 rows, so the grid always renders that many
    /// rows and pads those past the data with empty cells.
    /// </summary>
    private int BAG_CAPACITY = 500;

    /// <summary>
    /// Set by ShowExp when the previewed level reaches the max; while it is true, CheckMaxClick
    /// refuses further additions.
    /// </summary>
    private bool m_isNextMax;
    /// <summary>
    /// Double mode doubles GetItemExp for items whose DoubleCost is positive, and makes
    /// ConfirmLevelUp check the money cost first.
    /// </summary>
    private bool m_isDouble;
    private bool m_IsSelectAll;
    private bool m_CanLevelUpBtnClick;
    /// <summary>
    /// Experience left over after the preview hits a row with negative Exp; a positive value
    /// triggers the CheckExpExpand confirmation box.
    /// </summary>
    private int m_ExpExpand;
    /// <summary>
    /// Count taken from the low three digits of a mission value in ShowContent; compared against 50
    /// to cap how many items can still be selected.
    /// </summary>
    private int m_LevelUpCount;
    /// <summary>
    /// Sum of GetDoubleCost over the whole selection, written by ShowExp and checked in
    /// ConfirmLevelUp.
    /// </summary>
    private long m_DoubleCostCount;

    private GC_SearchFriend_Ret.SMDBenYuanItemUnit m_Unit;
    /// <summary>
    /// Read through the game manager on every access, so it always reflects the current player data
    /// pool.
    /// </summary>
    private BenYuanData BenYuanData { get { return GameManager.gameManager.PlayerDataPool.BenYuanData; } }
    private UIWrapContentHelper m_WrapContentHelper;

    /// <summary>
    /// Slot 0 holds the type filter id and slot 1 the part filter id, each parsed from a button
    /// name; -1 means that filter is off.
    /// </summary>
    private List<int> m_SelectIndex = new List<int> { -1, -1 };
    /// <summary>
    /// Rows of the filtered bag fed to the wrap content, each holding at most BAG_COLUMNS items.
    /// </summary>
    private List<List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>> m_BagList = new List<List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>>();
    /// <summary>
    /// Flat, sorted, filtered list behind m_BagList; SelectAll picks from it in this order.
    /// </summary>
    private List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> m_SelectAllBag = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
    /// <summary>
    /// Items chosen as material; ShowExp, CheckLevelMax, CheckIncludeStepUpItem and ConfirmLevelUp
    /// all read this list.
    /// </summary>
    private List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> m_SelectItemList = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
    /// <summary>
    /// Maps Guid to frame state for rendering cells. Deselected items keep a false entry, so a
    /// redrawn cell is explicitly set to unselected.
    /// </summary>
    private Dictionary<long, bool> m_SelectFrameDic = new Dictionary<long, bool>();
    private enum ESelectType { Invalid, Type, Part, None }
    private ESelectType m_SelectType = ESelectType.Invalid;
    private GameObject m_LastTypeBtn;
    private GameObject m_LastPartBtn;
    private GameObject m_Atlas;
    private GameObject m_Effect;

    /// <summary>
    /// Must run before InitInspector, whose loops take their bounds from these three-element
    /// arrays.
    /// </summary>
    private void InitVariables()
    {
        m_CurrAttrs = new UILabel[3];
        m_NextAttrs = new UILabel[3];
        m_ArrowSprites = new GameObject[3];
        m_EffectPoints = new GameObject[3];
    }

    /// <summary>
    /// Binds widgets by fixed positions in the attribute lists. Labels 0-9 are single labels, 10-12
    /// the current attributes and 13-15 the next ones. Objects 17-19 are arrows and 20-22 effect
    /// points. Objects 35 and 36 are the atlas and quality-effect prefabs, shared with every grid
    /// cell. Reordering the prefab's lists means changing these indices.
    /// </summary>
    private void InitInspector()
    {
        var list = GetAttrList();
        var goList = list.m_lstGameObj;
        var labelList = list.m_lstLabel;
        var spriteList = list.m_lstSprite;
        var buttonList = list.m_lstUIButton;
        m_QualityBg = spriteList[0];
        m_TargetName = labelList[0];
        m_TargetScore = labelList[1];
        m_CurrLv = labelList[2];
        m_NextLv = labelList[3];
        m_TipLabel = labelList[4];
        m_Exp = labelList[5];
        m_CountLabel = labelList[6];
        m_DoubleCostCountLabel = labelList[7];
        m_DoubleTipLabel = labelList[8];
        m_CountTipLabel = labelList[9];
        for (int i = 0; i < m_CurrAttrs.Length; i++)
        {
            m_CurrAttrs[i] = labelList[10 + i];
        }
        for (int i = 0; i < m_NextAttrs.Length; i++)
        {
            m_NextAttrs[i] = labelList[10 + m_CurrAttrs.Length + i];
        }
        m_TargetItem = CheckAndAddComp<BenYuanItemCtrl>(goList[0]);
        m_TargetItem.SetAtlasPrefab(goList[35]);
        m_TargetItem.SetQualityEffectPrefab(goList[36]);
        m_ScrollView = goList[1].GetComponent<UIScrollView>();
        m_WrapContent = goList[2].GetComponent<UICustomWrapContent>();
        m_ExpSlider = goList[3].GetComponent<UISlider>();
        m_ExpSliderAdded = goList[4].GetComponent<UISlider>();
        m_LvArrow = goList[5];
        m_TypePanel = goList[6];
        m_PartPanel = goList[7];
        m_SelectAllCheck = goList[8];
        m_TypeButton = goList[9];
        m_PartButton = goList[10];
        m_DoubleCostCheck = goList[11];
        m_NormalCost = goList[12];
        m_DoubleCost = goList[13];
        m_LevelUpBtn = goList[14];
        m_StepUpBtn = goList[15];
        m_EffectParent = goList[16];
        for (int i = 0; i < m_ArrowSprites.Length; i++)
        {
            m_ArrowSprites[i] = goList[17 + i];
        }
        for (int i = 0; i < m_EffectPoints.Length; i++)
        {
            m_EffectPoints[i] = goList[17 + m_ArrowSprites.Length + i];
        }
        // Buttons 0-3 are the main actions, 6-9 the four type filters, 10-17 the eight part
        // filters, and 18-20 the two dropdown masks and the close button.
        buttonList[0].onClick.Add(new EventDelegate(OnQiangHuaBtnClick));
        buttonList[1].onClick.Add(new EventDelegate(OnDoubleExpBtnClick));
        buttonList[2].onClick.Add(new EventDelegate(OnGoToStepUpBtnClick));
        buttonList[3].onClick.Add(new EventDelegate(OnAllBtnClick));
        UIEventListener.Get(m_TypeButton).onClick = OnSelectBtnClick;
        UIEventListener.Get(m_PartButton).onClick = OnSelectBtnClick;
        for (int i = 0; i < 4; i++)
        {
            UIEventListener.Get(buttonList[6 + i].gameObject).onClick = OnTypeBtnClick;
        }
        for (int i = 0; i < 8; i++)
        {
            UIEventListener.Get(buttonList[10 + i].gameObject).onClick = OnPartBtnClick;
        }
        buttonList[18].onClick.Add(new EventDelegate(OnTypeMaskClick));
        buttonList[19].onClick.Add(new EventDelegate(OnPartMaskClick));
        buttonList[20].onClick.Add(new EventDelegate(OnCloseBtnClick));
        m_Atlas = goList[35];
        m_Effect = goList[36];
    }

    /// <summary>
    /// Order matters: arrays first, then widget binding, then the wrap helper, then Init, which
    /// touches the bound widgets.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();

        m_WrapContentHelper = UIWrapContentHelper.Create(m_WrapContent);
        m_WrapContentHelper.OnRenderEvent = OnRenderWrapContent;

        Init();
        // Registers the panel's own events right away for the current root name. Later enable and
        // disable broadcasts repeat or undo this through the two global listeners below.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIDisable, HandleOnDisable);
    }

    /// <summary>
    /// Acts only for a broadcast name that IsEqualObjName accepts, so enable events from other
    /// panels don't register these handlers.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.OnBenYuanQiangHua, InitShow);
        CEventManager.Instance.RegisterEvent<GC_SearchFriend_Ret.SMDBenYuanItemUnit, BenYuanItemCtrl, bool>(EEventType.OnBenYuanQiangHuaItemClick, OnItemClick);
        CEventManager.Instance.RegisterEvent(EEventType.OnBenYuanQiangHuaRefreshList, OnRefreshBagList);
        CEventManager.Instance.RegisterEvent<GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.BenYuanLevelUpSuccess, OnLevelUpSuccess);
    }

    /// <summary>
    /// Mirror of HandleOnEnable: the same four handlers are removed so they don't fire while the
    /// panel is hidden.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.OnBenYuanQiangHua, InitShow);
        CEventManager.Instance.UnRegisterEvent<GC_SearchFriend_Ret.SMDBenYuanItemUnit, BenYuanItemCtrl, bool>(EEventType.OnBenYuanQiangHuaItemClick, OnItemClick);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnBenYuanQiangHuaRefreshList, OnRefreshBagList);
        CEventManager.Instance.UnRegisterEvent<GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.BenYuanLevelUpSuccess, OnLevelUpSuccess);
    }

    /// <summary>
    /// Removes the panel-specific handlers first, then the two global listeners registered in
    /// Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIDisable, HandleOnDisable);
    }

    /// <summary>
    /// Default state on creation: no preview, and the level-up button shown but greyed out. The
    /// normal cost is shown, and both dropdowns and checkmarks are hidden.
    /// </summary>
    private void Init()
    {
        m_LvArrow.SetActive(false);
        m_NextLv.gameObject.SetActive(false);
        m_LevelUpBtn.SetActive(true);
        m_StepUpBtn.SetActive(false);
        m_NormalCost.SetActive(true);
        m_DoubleCost.SetActive(false);
        m_SelectAllCheck.SetActive(false);
        m_DoubleCostCheck.SetActive(false);
        m_TypePanel.SetActive(false);
        m_PartPanel.SetActive(false);
        m_LevelUpBtn.transform.Find("Active").gameObject.SetActive(false);
        m_LevelUpBtn.transform.Find("Inactive").gameObject.SetActive(true);
        for (int i = 0; i < m_ArrowSprites.Length; i++)
        {
            m_ArrowSprites[i].SetActive(false);
            m_CurrAttrs[i].gameObject.SetActive(false);
            m_NextAttrs[i].gameObject.SetActive(false);
        }
        m_DoubleCostCountLabel.text = m_DoubleCostCount.ToString();
        m_DoubleTipLabel.text = StrDictionary.GetClientDictionaryString("#{25105}");
        m_CountTipLabel.text = StrDictionary.GetClientDictionaryString("#{25115}");
        m_ExpSliderAdded.value = 0;
    }

    /// <summary>
    /// Clears the preview left by an earlier selection: next level, arrows, next attributes, double
    /// cost and overflow. It leaves the filters and the double toggle alone, then syncs the button
    /// with the selection list.
    /// </summary>
    private void RefreshInit()
    {
        m_LvArrow.SetActive(false);
        m_NextLv.gameObject.SetActive(false);
        m_DoubleCostCount = 0;
        m_DoubleCostCountLabel.text = m_DoubleCostCount.ToString();
        m_ExpExpand = 0;
        for (int i = 0; i < m_ArrowSprites.Length; i++)
        {
            m_ArrowSprites[i].SetActive(false);
            m_CurrAttrs[i].gameObject.SetActive(false);
            m_NextAttrs[i].gameObject.SetActive(false);
        }
        ResetLevelUpBtn();
    }

    /// <summary>
    /// Entry point fired by OnBenYuanQiangHua. It records the target before RefreshBagBySelectType,
    /// which reads m_Unit.Guid to leave the target out of the grid.
    /// </summary>
    public void InitShow(GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
    {
        m_Unit = vUnit;
        ShowContent(vUnit);
        RefreshBagBySelectType();
    }

    /// <summary>
    /// Resets the scroll, rebuilds m_BagList, then refreshes for a fixed row count; rows beyond
    /// m_BagList are drawn empty by OnRenderWrapContent.
    /// </summary>
    private void RefreshBagBySelectType()
    {
        m_WrapContentHelper.ResetScroll();
        m_BagList.Clear();
        GetBagListBySelect();
        m_WrapContentHelper.Refresh(BAG_CAPACITY / BAG_COLUMNS);
    }

    /// <summary>
    /// Any missing input (null unit, no base row, no level-up row) returns early and leaves the
    /// previous display in place. The level-up row for the unit's current level supplies the Exp
    /// needed and the attributes.
    /// </summary>
    public void ShowContent(GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
    {
        if (vUnit == null)
        {
            return;
        }
        var dataBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vUnit.Id);
        if (dataBase == null)
        {
            return;
        }
        int guid = global::BenYuanData.GetLevelUpId(dataBase.Component, dataBase.Quality, dataBase.Step, vUnit.Level);
        var dataLevelUp = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(guid);
        if (dataLevelUp == null)
        {
            return;
        }
        m_Unit = vUnit;


        m_TargetItem.ChangeItem(m_Unit);
        m_TargetName.text = dataBase.Name;
        m_TargetScore.text = global::BenYuanData.GetCombatPower(m_Unit).ToString();
        m_TipLabel.text = StrDictionary.GetClientDictionaryString("#{25101}");
        m_QualityBg.spriteName = PopTip.GetQualityBg(dataBase.Quality);

        // The mission value is split by 1000 into a time and a count: a value of 12345007 gives
        // lastTime 12345 and count 7. If the day-based refresh check returns a different time, the
        // count is shown as 0.
        int LevelUpCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_BenYauDailyMax);
        int lastTime = LevelUpCount / 1000;
        int currTime = TimeCheckHelp.CheckRefreshTime(lastTime, ERefreshType.ERType_Day);
        m_LevelUpCount = LevelUpCount % 1000;
        if (lastTime != currTime)
        {
            m_LevelUpCount = 0;
        }
        m_CountLabel.text = m_LevelUpCount + "/" + 50;

        m_ExpSliderAdded.value = 0;
        // At max level the panel switches to the step-up button and hides both cost widgets.
        // OnDoubleExpBtnClick, OnAllBtnClick and OnSelectBtnClick check that button's state to
        // ignore input here.
        if (m_Unit.Level == dataBase.MaxLevel)
        {
            m_CurrLv.text = "Lv." + m_Unit.Level + "  " + StrDictionary.GetClientDictionaryString("#{1663013}");
            m_CurrLv.transform.localPosition = new Vector3(-163f, m_CurrLv.transform.localPosition.y, m_CurrLv.transform.localPosition.z);
            m_Exp.text = StrDictionary.GetClientDictionaryString("#{1663014}");
            m_NormalCost.SetActive(false);
            m_DoubleCost.SetActive(false);
            m_LevelUpBtn.SetActive(false);
            m_StepUpBtn.SetActive(true);
            m_ExpSlider.value = 1;
        }
        else
        {
            m_CurrLv.text = "Lv." + m_Unit.Level;
            // Guarded so a row with zero or negative Exp never divides by zero; the ratio is
            // capped at 1, so surplus experience shows a full bar.
            if (dataLevelUp.Exp > 0)
            {
                m_Exp.text = m_Unit.Exp + "/" + dataLevelUp.Exp;
                float t = (float)m_Unit.Exp / (float)dataLevelUp.Exp;
                t = Mathf.Min(t, 1);
                m_ExpSlider.value = t;
            }
        }

        // Only attribute slots with a non-negative id are shown, as a localized name followed by
        // the value.
        for (int i = 0; i < dataLevelUp.AttrIdList.Count; i++)
        {
            if (dataLevelUp.AttrIdList[i] >= 0)
            {
                m_CurrAttrs[i].gameObject.SetActive(true);
                string str = string.Format("\"#{0}\"", dataLevelUp.AttrIdList[i]);
                m_CurrAttrs[i].text = StrDictionary.GetClientDictionaryString(str) + " +" + dataLevelUp.AttrValueList[i];
            }
        }
    }

    private void GetBagList()
    {
        List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> bags = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        bags.AddRange(this.BenYuanData.BagList);
        bags.Sort(this.BenYuanData.CompareTo1);
        int wholeLength = bags.Count / BAG_COLUMNS;
        int lastLength = bags.Count % BAG_COLUMNS;
        for (int i = 0; i < wholeLength; i++)
        {
            var one = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                one.Add(bags[i * BAG_COLUMNS + j]);
            }
            m_BagList.Add(one);
        }
        if (lastLength > 0)
        {
            var one = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            for (int i = 0; i < lastLength; i++)
            {
                one.Add(bags[wholeLength * BAG_COLUMNS + i]);
            }
            m_BagList.Add(one);
        }
    }

    /// <summary>
    /// Builds the grid from a copy of the bag, so removing the target doesn't alter the shared bag
    /// list. The rest is sorted with CompareTo1, filtered by m_SelectIndex, then chunked into rows.
    /// </summary>
    private void GetBagListBySelect()
    {
        List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> bags = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        bags.AddRange(this.BenYuanData.BagList);
        // Only the first entry with the target's Guid is dropped; the loop breaks right after
        // Remove, so the shifted indices are never read.
        for (int i = 0; i < bags.Count; i++)
        {
            var item = bags[i];
            if (item.Guid == m_Unit.Guid)
            {
                bags.Remove(item);
                break;
            }
        }

        bags.Sort(BenYuanData.CompareTo1);
        var selectRet = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        for (int i = 0; i < bags.Count; i++)
        {
            var bag = bags[i];
            var dataBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(bag.Id);
            if (dataBase == null)
            {
                continue;
            }
            // Type 1 keeps Quality 2 with a non-zero Component; type 2 keeps Quality above 2 with
            // a non-zero Component; type 3 keeps Component 0. A positive part id keeps that
            // Component. With both filters set, only types 1 and 2 combine with the part match;
            // any other combination adds nothing.
            if (m_SelectIndex[0] == -1 && m_SelectIndex[1] == -1)
            {
                selectRet.Add(bags[i]);
            }
            else if (m_SelectIndex[1] == -1)
            {
                if (m_SelectIndex[0] == 1)
                {
                    if (dataBase.Quality == 2 && dataBase.Component != 0)
                    {
                        selectRet.Add(bags[i]);
                    }
                }
                else if (m_SelectIndex[0] == 2)
                {
                    if (dataBase.Quality > 2 && dataBase.Component != 0)
                    {
                        selectRet.Add(bags[i]);
                    }
                }
                else if (m_SelectIndex[0] == 3 && dataBase.Component == 0)
                {
                    selectRet.Add(bags[i]);
                }
            }
            else if (m_SelectIndex[0] == -1)
            {
                if (m_SelectIndex[1] > 0)
                {
                    if (dataBase.Component == m_SelectIndex[1])
                    {
                        selectRet.Add(bags[i]);
                    }
                }
            }
            else if (m_SelectIndex[0] == 1)
            {
                if (m_SelectIndex[1] > 0)
                {
                    if (dataBase.Component == m_SelectIndex[1] && dataBase.Quality == 2)
                    {
                        selectRet.Add(bags[i]);
                    }
                }
            }
            else if (m_SelectIndex[0] == 2)
            {
                if (m_SelectIndex[1] > 0)
                {
                    if (dataBase.Component == m_SelectIndex[1] && dataBase.Quality > 2)
                    {
                        selectRet.Add(bags[i]);
                    }
                }
            }
        }

        // Kept flat so SelectAll can take items in grid order.
        m_SelectAllBag.Clear();
        m_SelectAllBag.AddRange(selectRet);

        // Chunking example: 10 items give two full rows of 4 and one row of 2.
        int wholeLength = selectRet.Count / BAG_COLUMNS;
        int lastLength = selectRet.Count % BAG_COLUMNS;
        for (int i = 0; i < wholeLength; i++)
        {
            var one = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                one.Add(selectRet[i * BAG_COLUMNS + j]);
            }
            m_BagList.Add(one);
        }
        if (lastLength > 0)
        {
            var one = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            for (int i = 0; i < lastLength; i++)
            {
                one.Add(selectRet[wholeLength * BAG_COLUMNS + i]);
            }
            m_BagList.Add(one);
        }
    }

    #region 筛选相关
    /// <summary>
    /// Closes both dropdowns and puts their arrows back to 0 degrees, undoing OnSelectBtnClick's
    /// 180-degree turn.
    /// </summary>
    private void CloseAllSelectPanel()
    {
        m_TypePanel.SetActive(false);
        m_TypeButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 0);
        m_PartPanel.SetActive(false);
        m_PartButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 0);
    }

    private void ClearSelectFrame()
    {
        if (m_SelectFrameDic != null && m_SelectFrameDic.Count > 0)
        {
            m_SelectFrameDic.Clear();
        }
    }

    private void ClearSelectList()
    {
        if (m_SelectItemList != null && m_SelectItemList.Count > 0)
        {
            m_SelectItemList.Clear();
        }
    }
    #endregion

    /// <summary>
    /// Dry run of the level chain for the current selection. Callers add items one at a time and
    /// stop as soon as this says max level is reached. Missing data or a negative experience total
    /// returns true, which also makes those callers stop adding.
    /// </summary>
    private bool CheckLevelMax()
    {
        if (m_SelectItemList == null)
        {
            return true;
        }
        var dataBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_Unit.Id);
        if (dataBase == null)
        {
            return true;
        }
        int guid = global::BenYuanData.GetLevelUpId(dataBase.Component, dataBase.Quality, dataBase.Step, m_Unit.Level);
        var dataLevelUp = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(guid);
        if (dataLevelUp == null)
        {
            return true;
        }
        //  本次强化获得的经验
        int exp = 0;
        for (int i = 0; i < m_SelectItemList.Count; i++)
        {
            var item = m_SelectItemList[i];
            exp += GetItemExp(item);
        }
        if (exp < 0)
        {
            return true;
        }
        //  强化后的经验
        int currExp = m_Unit.Exp + exp;
        // Example: level 3 with 40 exp needs 100 for its row; 150 from materials gives 190 and an
        // overflow of 90. If level 4 needs 60, 30 remains; if level 5 needs 80, the loop stops
        // with LevelNow 5. A row with negative Exp is treated as the cap.
        if (currExp >= dataLevelUp.Exp)
        {
            int LevelNow = 0;                               //  强化后的等级
            int ExpExpand = currExp - dataLevelUp.Exp;      //  溢出经验
            for (int i = 1; i <= dataBase.MaxLevel - m_Unit.Level; i++)
            {
                int lvId = global::BenYuanData.GetLevelUpId(dataBase.Component, dataBase.Quality, dataBase.Step, m_Unit.Level + i);
                var lvData = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(lvId);
                if (lvData == null)
                {
                    continue;
                }
                if (lvData.Exp < 0)
                {
                    LevelNow = dataBase.MaxLevel;
                    break;
                }
                if (ExpExpand >= lvData.Exp)
                {
                    ExpExpand -= lvData.Exp;
                }
                else
                {
                    LevelNow = m_Unit.Level + i;
                    break;
                }
            }

            return LevelNow >= dataBase.MaxLevel;
        }
        return false;
    }

    /// <summary>
    /// Recomputes the whole preview from the full selection each time, rather than adjusting it by
    /// the last click. An empty selection resets the preview and redraws the base content.
    /// </summary>
    private void ShowExp()
    {
        if (m_SelectItemList == null)
        {
            return;
        }

        if (m_SelectItemList.Count == 0)
        {
            RefreshInit();
            ShowContent(m_Unit);
            return;
        }

        var dataBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_Unit.Id);
        if (dataBase == null)
        {
            return;
        }
        int guidOriginal = global::BenYuanData.GetLevelUpId(dataBase.Component, dataBase.Quality, dataBase.Step, m_Unit.Level);
        var dataLevelUpOriginal = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(guidOriginal);
        if (dataLevelUpOriginal == null)
        {
            return;
        }

        int expExpand = 0; //  获得的总经验值，溢出的话也会加上
        int doubleCostTotal = 0;
        for (int i = 0; i < m_SelectItemList.Count; i++)
        {
            var item = m_SelectItemList[i];
            expExpand += GetItemExp(item);
            doubleCostTotal += GetDoubleCost(item);
        }
        // Stored before the negative check below, so the cost follows the selection even when the
        // preview is skipped.
        m_DoubleCostCount = doubleCostTotal;

        if (expExpand < 0)
        {
            return;
        }

        // 强化之后的经验
        int expExpandAfter = m_Unit.Exp + expExpand;
        // The added-exp bar is drawn against the current level's requirement and capped at 1, so
        // it shows full whenever at least one level is gained.
        if (dataLevelUpOriginal.Exp > 0)
        {
            m_Exp.text = expExpandAfter + "/" + dataLevelUpOriginal.Exp;
            float t = (float)expExpandAfter / (float)dataLevelUpOriginal.Exp;
            t = Mathf.Min(t, 1);
            m_ExpSliderAdded.value = t;
        }
        m_DoubleCostCountLabel.text = doubleCostTotal.ToString();

        // Same level simulation as CheckLevelMax, with one extra effect on m_ExpExpand. It is
        // reset to 0 on each normal row, and set to the leftover only when a negative-Exp row caps
        // the chain. That leftover is what CheckExpExpand later asks about.
        if (expExpandAfter >= dataLevelUpOriginal.Exp)
        {
            int LevelNow = 0;                               //  强化后的等级
            int ExpExpand = expExpandAfter - dataLevelUpOriginal.Exp;      //  溢出经验
            for (int i = 1; i <= dataBase.MaxLevel - m_Unit.Level; i++)
            {
                int lvId = global::BenYuanData.GetLevelUpId(dataBase.Component, dataBase.Quality, dataBase.Step, m_Unit.Level + i);
                var lvData = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(lvId);
                if (lvData == null)
                {
                    continue;
                }
                if (lvData.Exp < 0)
                {
                    LevelNow = dataBase.MaxLevel;
                    m_ExpExpand = ExpExpand;
                    break;
                }
                m_ExpExpand = 0;
                if (ExpExpand >= lvData.Exp)
                {
                    ExpExpand -= lvData.Exp;
                }
                else
                {
                    LevelNow = m_Unit.Level + i;
                    break;
                }
            }

            // CheckMaxClick reads this flag on the next click.
            m_isNextMax = LevelNow >= dataBase.MaxLevel;
            m_LvArrow.SetActive(true);
            m_NextLv.gameObject.SetActive(true);
            if (m_isNextMax)
            {
                m_NextLv.text = "Lv." + LevelNow + "  " + StrDictionary.GetClientDictionaryString("#{1663013}");
            }
            else
            {
                m_NextLv.text = "Lv." + LevelNow;
            }
            // Next-level attributes come from the row for LevelNow and show only the value. Each
            // label keeps its slot index i, lining up with the current attributes.
            int nextGuid = global::BenYuanData.GetLevelUpId(dataBase.Component, dataBase.Quality, dataBase.Step, LevelNow);
            var dataLevelUpNext = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(nextGuid);
            if (dataLevelUpNext == null)
            {
                return;
            }
            for (int i = 0; i < dataLevelUpNext.AttrIdList.Count; i++)
            {
                if (dataLevelUpNext.AttrIdList[i] >= 0)
                {
                    m_ArrowSprites[i].SetActive(true);
                    m_NextAttrs[i].gameObject.SetActive(true);
                    m_NextAttrs[i].text = dataLevelUpNext.AttrValueList[i].ToString();
                }
            }
        }
        else
        {
            // No level gained: hide the level arrow, the next level and the next attributes. The
            // loop bound comes from the base row's attribute list.
            m_LvArrow.SetActive(false);
            m_NextLv.gameObject.SetActive(false);
            for (int i = 0; i < dataBase.AttrIdList.Count; i++)
            {
                m_ArrowSprites[i].SetActive(false);
                m_NextAttrs[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Re-selects from scratch by clearing the selection first. When selecting, it adds items from
    /// m_SelectAllBag in order until the remaining count (50 minus m_LevelUpCount) is used up or
    /// CheckLevelMax reports max. Example: with 46 used, at most 4 items are taken.
    /// </summary>
    private void SelectAll(bool bSelect)
    {
        m_IsSelectAll = bSelect;
        m_SelectAllCheck.SetActive(bSelect);
        ClearSelectFrame();
        ClearSelectList();

        int leftCount = 50 - m_LevelUpCount;
        // An empty filtered bag ends here, with the selection already cleared.
        if (m_SelectAllBag == null || m_SelectAllBag.Count == 0)
        {
            return;
        }
        if (bSelect)
        {
            for (int i = 0; i < m_SelectAllBag.Count; i++)
            {
                if (i >= leftCount)
                {
                    break;
                }
                var item = m_SelectAllBag[i];
                if (item != null)
                {
                    m_SelectItemList.Add(item);
                    m_SelectFrameDic.Add(item.Guid, true);
                    if (CheckLevelMax())
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            m_isNextMax = false;
        }
        // Updates the button state and the preview, then redraws the grid so each cell's frame
        // follows the rebuilt m_SelectFrameDic.
        ResetLevelUpBtn();
        ShowExp();
        RefreshBagBySelectType();
    }

    /// <summary>
    /// Per-item cost in double mode; a missing row or a non-positive DoubleCost counts as 0.
    /// </summary>
    private int GetDoubleCost(GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
    {
        var cfg = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vUnit.Id);
        if (cfg == null)
        {
            return 0;
        }
        else if (cfg.DoubleCost > 0)
        {
            return cfg.DoubleCost;
        }
        return 0;
    }

    /// <summary>
    /// Experience an item gives as material: its own stored Exp plus a base amount. For Quality 2
    /// or less, the base is the row's Exp. Higher quality adds the first step row's Exp plus every
    /// positive level-up Exp of each step, up to the current level in the item's last step. Double
    /// mode doubles the total only for items with a positive DoubleCost.
    /// </summary>
    private int GetItemExp(GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit)
    {
        int Exp = 0;

        var data = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vUnit.Id);
        if (data == null)
        {
            return Exp;
        }

        Exp += vUnit.Exp;

        if (data.Quality > 2)
        {
            // Keeps the thousands-and-up part and the last digit of the id: 2305043 gives 2305000
            // + 3 = 2305003. Step i + 1 is then looked up as LowId + (i + 1) * 10, e.g. 2305013
            // for the first step.
            int LowId = vUnit.Id / 1000 * 1000 + vUnit.Id % 10;
            for (int i = 0; i < data.Step; i++)
            {
                int idStep = LowId + (i + 1) * 10;
                var dataBB = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(idStep);
                if (dataBB == null)
                {
                    continue;
                }
                if (i == 0)
                {
                    Exp += dataBB.Exp;
                }
                for (int j = 0; j <= dataBB.MaxLevel; j++)
                {
                    // In the item's last step, only levels below its current level count; earlier
                    // steps count every level from 0 to MaxLevel.
                    if (i + 1 >= data.Step && j >= vUnit.Level)
                    {
                        break;
                    }
                    // Level-up id built from component, quality, step and level: component 2,
                    // quality 3, step 1, level 5 gives 2000000 + 300000 + 1000 + 5 = 2301005.
                    int idLevel = data.Component * 1000000 + data.Quality * 100000 + (i + 1) * 1000 + j;
                    var dataLevel = DataInstance<Tab_BenYuanItemLevelUp>.Instance.GetDataById(idLevel);
                    if (dataLevel != null && dataLevel.Exp > 0)
                    {
                        Exp += dataLevel.Exp;
                    }
                }
            }
        }
        else
        {
            Exp += data.Exp;

        }

        if (m_isDouble && data.DoubleCost > 0)
        {
            Exp *= 2;
        }

        return Exp;
    }
    
    /// <summary>
    /// Once the preview has reached max level, only clicks on already selected items pass. Such a
    /// click clears the flag so the deselection can go ahead, and ShowExp then recomputes it.
    /// </summary>
    private bool CheckMaxClick(GC_SearchFriend_Ret.SMDBenYuanItemUnit vClickItem)
    {
        if (m_isNextMax)
        {
            if (!m_SelectItemList.Contains(vClickItem))
            {
                return true;
            }
            m_isNextMax = false;
        }
        return false;
    }

    /// <summary>
    /// The button's Active and Inactive children are swapped to show its state;
    /// m_CanLevelUpBtnClick is what OnQiangHuaBtnClick actually checks.
    /// </summary>
    private void ResetLevelUpBtn()
    {
        if (m_SelectItemList.Count == 0)
        {
            m_LevelUpBtn.transform.Find("Active").gameObject.SetActive(false);
            m_LevelUpBtn.transform.Find("Inactive").gameObject.SetActive(true);
            m_CanLevelUpBtnClick = false;
        }
        else
        {
            m_LevelUpBtn.transform.Find("Active").gameObject.SetActive(true);
            m_LevelUpBtn.transform.Find("Inactive").gameObject.SetActive(false);
            m_CanLevelUpBtnClick = true;
        }
    }

    /// <summary>
    /// Guards run in this order: count already at 50, then selection already at the remaining
    /// count, then the max-level cap. At the selection limit, already selected items still pass so
    /// they can be removed. Each rejection shows a tip and unticks the cell.
    /// </summary>
    public void OnItemClick(GC_SearchFriend_Ret.SMDBenYuanItemUnit vUnit, BenYuanItemCtrl vCtrl, bool isSelect)
    {
        if (m_LevelUpCount >= 50)
        {
            MessageTipManager.ShowTips(25108);
            vCtrl.SetSelect(false);
            return;
        }
        if (m_SelectItemList.Count >= 50 - m_LevelUpCount)
        {
            if (!m_SelectItemList.Contains(vUnit))
            {
                MessageTipManager.ShowTips(25110);
                vCtrl.SetSelect(false);
                return;
            }
        }
        if (CheckMaxClick(vUnit))
        {
            MessageTipManager.ShowTips(25109);
            vCtrl.SetSelect(false);
            return;
        }

        // Updates both the list and the frame dictionary. Existing dictionary keys are overwritten
        // rather than re-added, so repeated clicks on the same item don't throw.
        if (isSelect)
        {
            if (!m_SelectItemList.Contains(vUnit))
            {
                m_SelectItemList.Add(vUnit);
            }
            if (m_SelectFrameDic.ContainsKey(vUnit.Guid))
            {
                m_SelectFrameDic[vUnit.Guid] = true;
            }
            else
            {
                m_SelectFrameDic.Add(vUnit.Guid, true);
            }
        }
        else
        {
            if (m_SelectItemList.Contains(vUnit))
            {
                m_SelectItemList.Remove(vUnit);
            }
            if (m_SelectFrameDic.ContainsKey(vUnit.Guid))
            {
                m_SelectFrameDic[vUnit.Guid] = false;
            }
            else
            {
                m_SelectFrameDic.Add(vUnit.Guid, false);
            }
        }
        ResetLevelUpBtn();
        ShowExp();
    }

    /// <summary>
    /// Fired by OnBenYuanQiangHuaRefreshList: drops the whole selection and rebuilds the grid under
    /// the current filters.
    /// </summary>
    private void OnRefreshBagList()
    {
        ClearSelectFrame();
        ClearSelectList();
        RefreshBagBySelectType();
    }

    /// <summary>
    /// Redraws the target from the unit passed with the event, then plays one effect on the parent.
    /// It plays another on the effect point of each attribute that ShowContent just made visible.
    /// </summary>
    private void OnLevelUpSuccess(GC_SearchFriend_Ret.SMDBenYuanItemUnit vLeveledUpItem)
    {
        RefreshInit();
        ShowContent(vLeveledUpItem);
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_benyuan_01_fenjie", m_EffectParent, 0, "UIEffect/BG_ui_benyuan_01_fenjie", 2000, null);
        for (int i = 0; i < m_CurrAttrs.Length; i++)
        {
            if (m_CurrAttrs[i].gameObject.activeSelf)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_ui_benyuan_shuxingtisheng_01", m_EffectPoints[i], 0, "UIEffect/BG_ui_benyuan_shuxingtisheng_01", 2000, null);
            }
        }
    }

    /// <summary>
    /// Called by the wrap helper for row nIndex. Row objects are recycled, so every cell is
    /// rewritten on each call. Cells past the row's items, and all cells of rows past m_BagList,
    /// get ChangeItem(null).
    /// </summary>
    private void OnRenderWrapContent(GameObject vObj, int nIndex)
    {
        if (vObj == null)
        {
            return;
        }

        if (nIndex < m_BagList.Count)
        {
            vObj.SetActive(true);

            List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> list = m_BagList[nIndex];
            if (list != null)
            {
                for (int i = 0; i < BAG_COLUMNS; i++)
                {
                    GameObject goGrid = vObj.transform.GetChild(i).gameObject;
                    goGrid.SetActive(true);
                    if (i < list.Count)
                    {
                        var drop = list[i];
                        if (drop != null)
                        {
                            BenYuanItemCtrl itemCtrl = CheckAndAddComp<BenYuanItemCtrl>(goGrid);
                            itemCtrl.SetAtlasPrefab(m_Atlas);
                            itemCtrl.SetQualityEffectPrefab(m_Effect);
                            // Cleared before adding, so a recycled cell ends up with a single
                            // click handler.
                            itemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                            itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.OnButtonClick2));
                            itemCtrl.ChangeItem(drop);
                            itemCtrl.IsShowBtn(true);
                            // Frame state is applied only for Guids that already have an entry in
                            // the dictionary.
                            if (m_SelectFrameDic.ContainsKey(drop.Guid))
                            {
                                itemCtrl.SetSelect(m_SelectFrameDic[drop.Guid]);
                            }
                        }
                    }
                    else
                    {
                        BenYuanItemCtrl itemCtrl = CheckAndAddComp<BenYuanItemCtrl>(goGrid);
                        itemCtrl.ChangeItem(null);
                    }

                }
            }
        }
        else
        {
            vObj.SetActive(true);

            for (int i = 0; i < BAG_COLUMNS; i++)
            {
                GameObject goGrid = vObj.transform.GetChild(i).gameObject;
                goGrid.SetActive(true);
                BenYuanItemCtrl itemCtrl = CheckAndAddComp<BenYuanItemCtrl>(goGrid);
                itemCtrl.ChangeItem(null);
            }
        }
    }

    /// <summary>
    /// Returns true and opens a confirm box when any selected item has a non-zero Component and
    /// Quality above 2; confirming continues in CheckExpandAfterInclude. A selected item with no
    /// base row ends the scan with false.
    /// </summary>
    private bool CheckIncludeStepUpItem()
    {
        for (int i = 0; i < m_SelectItemList.Count; i++)
        {
            var item = m_SelectItemList[i];
            var datum = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(item.Id);
            if (datum == null)
            {
                return false;
            }
            if (datum.Component != 0 && datum.Quality > 2)
            {
                MessageBoxLogic.CloseBox();
                MessageBoxLogic.OpenOKCancelBox(
                    StrDictionary.GetClientDictionaryString("#{25103}"),
                    StrDictionary.GetClientDictionaryString("#{1663015}"),
                    CheckExpandAfterInclude,
                    null,
                    StrDictionary.GetClientDictionaryString("#{1663016}"),
                    StrDictionary.GetClientDictionaryString("#{1663017}")
                    );
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Asks for confirmation when ShowExp recorded leftover experience beyond the cap, passing the
    /// amount into the message; confirming goes straight to ConfirmLevelUp.
    /// </summary>
    private bool CheckExpExpand()
    {
        if (m_ExpExpand > 0)
        {
            MessageBoxLogic.CloseBox();
            MessageBoxLogic.OpenOKCancelBox(
                StrDictionary.GetClientDictionaryString("#{25102}", m_ExpExpand.ToString()),
                StrDictionary.GetClientDictionaryString("#{1663015}"),
                ConfirmLevelUp,
                null,
                StrDictionary.GetClientDictionaryString("#{1663016}"),
                StrDictionary.GetClientDictionaryString("#{1663017}")
                );
            return true;
        }
        return false;
    }

    /// <summary>
    /// Second stage after the first box: it shows the overflow box when needed, otherwise sends the
    /// request right away.
    /// </summary>
    private void CheckExpandAfterInclude(object pram)
    {
        if (!CheckExpExpand())
        {
            ConfirmLevelUp(null);
        }
    }

    /// <summary>
    /// Final step of every path from the level-up button. In double mode it checks money of type 1
    /// against m_DoubleCostCount and stops with a tip if short. Otherwise it sends the target Guid,
    /// the Guids of all selected items and the double flag in one message.
    /// </summary>
    private void ConfirmLevelUp(object pram)
    {
        if (m_isDouble)
        {
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(1) < m_DoubleCostCount)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3103}"));
                return;
            }
        }
        List<long> itemsList = new List<long>();
        for (int i = 0; i < m_SelectItemList.Count; i++)
        {
            itemsList.Add(m_SelectItemList[i].Guid);
        }
        GC_SearchFriend_Ret.CG_BenYuanItemLevelUp args = new GC_SearchFriend_Ret.CG_BenYuanItemLevelUp();
        args.Guid = m_Unit.Guid;
        args.List.AddRange(itemsList);
        args.IsDouble = m_isDouble;
        NetworkSystem.Instance.SendMessage(args);
    }

    /// <summary>
    /// Re-admits the current selection in its existing order after the double toggle changed item
    /// experience. It trims to the remaining count and stops at the first item that makes
    /// CheckLevelMax true. Example: if doubling makes max reachable after 3 of 5 items, the last 2
    /// are dropped.
    /// </summary>
    private void DoubleCheckMax()
    {
        if (m_SelectItemList.Count > 0)
        {
            int leftCount = 50 - m_LevelUpCount;
            List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> dataArr = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            dataArr.AddRange(m_SelectItemList);

            ClearSelectFrame();
            ClearSelectList();
            for (int i = 0; i < dataArr.Count; i++)
            {
                if (i >= leftCount)
                {
                    break;
                }
                var item = dataArr[i];
                if (item != null)
                {
                    m_SelectItemList.Add(item);
                    m_SelectFrameDic.Add(item.Guid, true);
                    if (CheckLevelMax())
                    {
                        break;
                    }
                }
            }
            ResetLevelUpBtn();
            ShowExp();
            RefreshBagBySelectType();
        }
    }

    #region 按钮回调函数
    /// <summary>
    /// Does nothing unless items are selected. The step-up item check and the overflow check may
    /// each open a box and return, and their OK callbacks continue the chain. When neither applies,
    /// the request is sent directly.
    /// </summary>
    public void OnQiangHuaBtnClick()
    {
        if (!m_CanLevelUpBtnClick)
        {
            return;
        }
        if(CheckIncludeStepUpItem())
        {
            return;
        }
        if(CheckExpExpand())
        {
            return;
        }
        ConfirmLevelUp(null);
    }

    /// <summary>
    /// Ignored at max level. The checkmark's active state decides which way the toggle goes. The
    /// selection is rebuilt afterwards because every eligible item's experience has doubled or
    /// halved.
    /// </summary>
    public void OnDoubleExpBtnClick()
    {
        if(!m_StepUpBtn.activeSelf)
        {
            if (!m_DoubleCostCheck.activeSelf)
            {
                m_isDouble = true;
                m_DoubleCostCheck.SetActive(true);
                m_NormalCost.SetActive(false);
                m_DoubleCost.SetActive(true);
            }
            else
            {
                m_isDouble = false;
                m_DoubleCostCheck.SetActive(false);
                m_NormalCost.SetActive(true);
                m_DoubleCost.SetActive(false);
            }

            if (m_IsSelectAll)
            {
                SelectAll(m_IsSelectAll);
            }
            else
            {
                DoubleCheckMax();
            }
        }
    }

    /// <summary>
    /// Closes this UI and opens another, firing OnIntoBenYuanShengJi with the current target from
    /// the show callback.
    /// </summary>
    public void OnGoToStepUpBtnClick()
    {
        UIManager.CloseUI(371, true);
        UIManager.ShowUI(373, (vSync, vParam) =>
        {
            CEventManager.Instance.FireEvent(EEventType.OnIntoBenYuanShengJi, m_Unit);
        });       
    }

    /// <summary>
    /// Toggles select-all, unless the target is at max level or the count has already reached 50.
    /// </summary>
    public void OnAllBtnClick()
    {
        if(!m_StepUpBtn.activeSelf)
        {
            if (m_LevelUpCount >= 50)
            {
                MessageTipManager.ShowTips(25108);
                return;
            }
            SelectAll(!m_IsSelectAll);
        }
    }

    /// <summary>
    /// Opens one dropdown and flips its arrow 180 degrees; ignored at max level.
    /// </summary>
    public void OnSelectBtnClick(GameObject go)
    {
        if(!m_StepUpBtn.activeSelf)
        {
            if (go == m_TypeButton)
            {
                m_TypePanel.SetActive(true);
                m_TypeButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 180);
            }
            else if (go == m_PartButton)
            {
                m_PartPanel.SetActive(true);
                m_PartButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 180);
            }
        }
    }

    /// <summary>
    /// The button's name must parse as an integer filter id; clicking the already chosen button
    /// only closes the panels. The selection is cleared and the grid rebuilt, then SelectAll
    /// reapplies select-all under the new filter. With select-all off, SelectAll just clears again.
    /// </summary>
    public void OnTypeBtnClick(GameObject go)
    {
        if (m_LastTypeBtn != go)
        {
            int btnId = -1;
            if (int.TryParse(go.name, out btnId))
            {
                m_SelectType = ESelectType.Type;
                m_SelectIndex[0] = btnId;

                ClearSelectFrame();
                ClearSelectList();
                m_isNextMax = false;
                RefreshBagBySelectType();
                ShowExp();
                SelectAll(m_IsSelectAll);
                m_TypeButton.transform.Find("Label").GetComponent<UILabel>().text = global::BenYuanData.GetTypeName(btnId);
            }
            // Recorded even when the name doesn't parse as an integer.
            m_LastTypeBtn = go;
        }
        CloseAllSelectPanel();
    }

    /// <summary>
    /// Same flow as OnTypeBtnClick, but for slot 1 of m_SelectIndex and the part label.
    /// </summary>
    public void OnPartBtnClick(GameObject go)
    {
        if (m_LastPartBtn != go)
        {
            int btnId = -1;
            if (int.TryParse(go.name, out btnId))
            {
                m_SelectType = ESelectType.Part;
                m_SelectIndex[1] = btnId;

                ClearSelectFrame();
                ClearSelectList();
                m_isNextMax = false;
                RefreshBagBySelectType();
                ShowExp();
                SelectAll(m_IsSelectAll);
                m_PartButton.transform.Find("Label").GetComponent<UILabel>().text = global::BenYuanData.GetComponentName1(btnId);
            }
            m_LastPartBtn = go;
        }
        CloseAllSelectPanel();
    }

    /// <summary>
    /// Closes the type dropdown without changing the filter index.
    /// </summary>
    public void OnTypeMaskClick()
    {
        m_SelectType = ESelectType.None;
        m_TypePanel.SetActive(false);
        m_TypeButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Closes the part dropdown without changing the filter index.
    /// </summary>
    public void OnPartMaskClick()
    {
        m_SelectType = ESelectType.None;
        m_PartPanel.SetActive(false);
        m_PartButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 0);
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(371, true);
    }
    #endregion
}
