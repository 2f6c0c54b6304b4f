/*
 * Builds a panel of seven equipped item slots above a scrolling four-column bag, both read from
 * XingZhangdata in the player data pool. Awake wires the controls from the AttributeList, derives
 * SiftLimit from the station thresholds, builds the tier and season dropdowns and then renders.
 * The order matters because each step reads fields that an earlier step set. The three dropdown
 * handlers write m_SelectIndex, and RefreshBagBySelectType sorts, filters and splits the bag into
 * m_BagList, which the wrap-content helper draws row by row through OnRenderWrapContent. Equipment
 * changes re-render both areas through a listener added in HandleOnEnable and removed in
 * HandleOnDisable and Dispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class XingZhangMainUILogic : ComponentBase
{
    UIScrollView m_ScrollView;
    UICustomWrapContent m_WrapContent;

    /// <summary>
    /// The seven equipped slots and their backgrounds line up by index: slot i and m_EquipBgs[i]
    /// both come from child i of the equip container in InitAttrbutes.
    /// </summary>
    XingZhangItemCtrl[] m_Equip;
    GameObject[] m_EquipBgs;

    GameObject m_StationPanel;
    GameObject m_JieSiftPanel;
    GameObject m_SeasonSiftPanel;
    GameObject m_PerfbSiftBtn;

    UIScrollView m_JieScrollView;
    UIGrid m_JieGrid;
    UIScrollView m_SeasonScrollView;
    UIGrid m_SeasonGrid;
    UIScrollView m_StationScrollView;
    UIGrid m_StationGrid;

    UIButton m_JieSeftBtn;
    UIButton m_SeasonBtn;
    UIButton m_StationBtn;

    XingZhangData m_XingZhangdata = null;
    /// <summary>
    /// Reads the pool on every access rather than caching the value.
    /// </summary>
    public XingZhangData XingZhangdata
    {
        get { return GameManager.gameManager.PlayerDataPool.XingZhangData; }
    }

    /// <summary>
    /// The bag split into rows of at most BAG_COLUMNS items and rebuilt by GetBagListBySelect; wrap
    /// index n draws row n.
    /// </summary>
    List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>> m_BagList;

    List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> m_EquipList;

    /// <summary>
    /// Cells per bag row. OnRenderWrapContent loops over a literal 4, which has to stay equal to
    /// this.
    /// </summary>
    const int BAG_COLUMNS = 4;
    const int BAG_CAPACITY = 500;

    UIWrapContentHelper m_WrapContentHelper = null;

    /// <summary>
    /// An entry of -1 means that filter is off. Index 0 is parsed from the clicked station button's
    /// name and also sets SiftLimit; indices 1 and 2 are compared with an item's Step and SeasonId.
    /// </summary>
    List<int> m_SelectIndex;//阵营,阶,赛季

    #region 筛选

    /// <summary>
    /// All (-1) is written as the name of the "all" buttons, so parsing that name with int.Parse
    /// turns the filter off.
    /// </summary>
    enum EXingZhangSiftStat
    {
        All = -1,
        E1stStat = 1,
        E2ndStat = 2,
        E3rdStat = 3,
        E4thStat = 4,
        E5thStat = 5,
        E6thStat = 6,
    }

    GameObject m_LastStepBtn = null;
    GameObject m_LastTypeBtn = null;
    GameObject m_LastPartBtn = null;
    GameObject m_LastEquipPartBtn = null;

    int m_CurSelectComponent = 0;//当前查看的部件
    
    string[] m_EffectName1;
    string[] m_EffectName2;
    string[] m_EffectName3;

    GameObject m_Atlas;
    GameObject m_Effect;

    /// <summary>
    /// The top step of the station window. With a station chosen, the bag keeps steps from
    /// SiftLimit - 10 up to SiftLimit inclusive, and the tier buttons count down from it. Awake
    /// sets it to -1, InitStationSiftPanel overwrites it, and then SetLimitJieSift does.
    /// </summary>
    int SiftLimit;

    /// <summary>
    /// Station thresholds parsed from each station button's Idx label; InitStationSiftPanel
    /// compares them with maxStepInBag.
    /// </summary>
    private int[] idx = new int[7];

    #endregion

    public override void Awake()
    {
        m_BagList = new List<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>>();
        m_EquipList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
        m_Equip = new XingZhangItemCtrl[7];
        m_EquipBgs = new GameObject[7];
        SiftLimit = -1;
        // Every filter starts off.
        m_SelectIndex = new List<int> {-1, -1, -1};

        // Must be read before InitStationSiftPanel, which stops at the first threshold that
        // reaches this value.
        maxStepInBag = XingZhangdata.GetEquipMaxJieInBag();
        // Runs first because every later Init step uses the grids and idx values it fills.
        InitAttrbutes();
        InitStationSiftPanel();
        // Runs while SiftLimit still holds the threshold left by InitStationSiftPanel, so the tier
        // labels count down from that threshold. SetLimitJieSift then resets SiftLimit to 10,
        // because no station is selected yet.
        InitJieSiftPanel();
        InitSeasonSiftPanel();
        SetLimitJieSift();

        // The helper has to exist before RefreshEquipAndBag, which resets and refreshes it.
        m_WrapContentHelper = UIWrapContentHelper.Create(m_WrapContent);
        m_WrapContentHelper.OnRenderEvent = OnRenderWrapContent;

        m_StationPanel.SetActive(false);
        m_JieSiftPanel.SetActive(false);
        m_SeasonSiftPanel.SetActive(false);

        RefreshEquipAndBag();
        InitEffect();

        // 事件
        HandleOnEnable(rootObj.name);
        // The HandleOnEnable call just above, passing this object's own name, registers the
        // equipment listener at once. These two string events let other code switch that listener
        // on and off later by name.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_REFRESH_XINGZHANG, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_DISABLE_REFRESH_XINGZHANG, HandleOnDisable);
    }


    #region 阵容部分

    /// <summary>
    /// Resolves the controls from fixed AttributeList slots: 0 scroll view, 1 wrap content, 2 equip
    /// container, 3–6 station dropdown, 7–10 tier dropdown, 11–14 season dropdown, 15 the button
    /// prefab. It also registers the button handlers.
    /// </summary>
    private void InitAttrbutes()
    {
        AttributeList AttrList = GetAttrList();
        if (AttrList == null)
        {
            return;
        }

        List<GameObject> goList = AttrList.m_lstGameObj;
        List<UIButton> btnList = AttrList.m_lstUIButton;

        m_ScrollView = goList[0].GetComponent<UIScrollView>();
        m_WrapContent = goList[1].GetComponent<UICustomWrapContent>();

        // Each wrap-content child is a row, and each of the row's children is a bag cell that gets
        // an XingZhangItemCtrl up front.
        for (int n = 0; n < m_WrapContent.transform.childCount; n++)
        {
            Transform t = m_WrapContent.transform.GetChild(n);

            for (int m = 0; m < t.childCount; m++)
            {
                CheckAndAddComp<XingZhangItemCtrl>(t.GetChild(m).gameObject);
            }
        }

        for (int i = 0; i < m_Equip.Length; i++)
        {
            GameObject itemRoot = goList[2].transform.GetChild(i).Find("XingZhangItem").gameObject;
            m_Equip[i] = CheckAndAddComp<XingZhangItemCtrl>(itemRoot);

            // Equip clicks go to the slot's own controller; bag cells get their handlers in
            // OnRenderWrapContent.
            itemRoot.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_Equip[i].OnBtnOnClick));

            m_EquipBgs[i] = goList[2].transform.GetChild(i).Find("Bg").gameObject;
        }

        m_StationBtn = goList[3].GetComponent<UIButton>();
        m_StationPanel = goList[4];
        m_StationScrollView = goList[5].GetComponent<UIScrollView>();
        m_StationGrid = goList[6].GetComponent<UIGrid>();

        for (int i = 0; i < m_StationGrid.transform.childCount; i++)
        {
            // OnStationBtnClick parses the button's object name as the station index.
            UIEventListener.Get(m_StationGrid.GetChild(i).gameObject).onClick = OnStationBtnClick;
        }

        m_JieSeftBtn = goList[7].GetComponent<UIButton>();
        m_JieSiftPanel = goList[8];
        m_JieScrollView = goList[9].GetComponent<UIScrollView>();
        m_JieGrid = goList[10].GetComponent<UIGrid>();

        m_SeasonBtn = goList[11].GetComponent<UIButton>();
        m_SeasonSiftPanel = goList[12];
        m_SeasonScrollView = goList[13].GetComponent<UIScrollView>();
        m_SeasonGrid = goList[14].GetComponent<UIGrid>();

        m_PerfbSiftBtn = goList[15];

        // int.Parse throws FormatException when an Idx label is not an integer.
        for (int i = 0; i < m_StationGrid.transform.childCount; i++)
        {
            string str = m_StationGrid.GetChild(i).Find("Idx").GetComponent<UILabel>().text;
            idx[i] = int.Parse(str);
        }

        #region 单击事件

        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[0], CloseBtnOnClick);//关闭阵容
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[1], JieSiftOnClick);//筛选按阶
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[2], SessionSifOnClick);//筛选赛季
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[3], ExchangeBtnOnClick);//转换
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[4], GetBtnOnClick);//获得
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[5], HelpBtnOnClick);// 帮助
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[6], AttrBtnOnClick);//属性
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[7], CollectionBtnOnClick);//图鉴
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(btnList[8], StationBtnOnClick);//筛选阵营

        #endregion
    }

    /// <summary>
    /// Registers only when IsEqualObjName accepts the broadcast string; HandleOnDisable undoes it
    /// under the same check.
    /// </summary>
    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // Register event
        CEventManager.Instance.RegisterEvent(EEventType.EET_ON_EQUIP_CHANGE, RefreshEquipAndBag);
    }

    private void InitEffect()
    {
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ON_EQUIP_CHANGE, RefreshEquipAndBag);
    }

    /// <summary>
    /// Removes the equipment listener first, then the two name events that Awake registered.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_REFRESH_XINGZHANG, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_DISABLE_REFRESH_XINGZHANG, HandleOnDisable);
    }

    /// <summary>
    /// Handles EET_ON_EQUIP_CHANGE and the first render in Awake: rebuilds the filtered bag, then
    /// the seven slots.
    /// </summary>
    private void RefreshEquipAndBag()
    {
        Debug.Log("refresh equip");
        RefreshBagBySelectType();
        RefreshEquip();
    }

    /// <summary>
    /// 刷新装备栏
    /// </summary>
    void RefreshEquip()
    {
        // Copies the current equipped entries, then hides every slot and background, so a
        // component with nothing equipped stays hidden after the loop.
        GetEquitList();

        //隐藏阵容
        for (int j = 0; j < m_Equip.Length; j++)
        {
            m_Equip[j].rootObj.SetActive(false);
            m_EquipBgs[j].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_EquipList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit info = m_EquipList[i];
            if (info != null)
            {
                var tab = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(info.Id);
                // A missing table row, or a component outside 1 to Max - 1, ends the whole loop,
                // so later entries stay hidden.
                if (tab == null)
                    return;

                if (tab.Component < 1 || tab.Component >= (int) EXingZhangComponent.Max)
                    return;

                XingZhangItemCtrl ctrl = null;
                // Each component value selects one fixed slot, from Root in slot 0 through Horn in
                // slot 6.
                switch (tab.Component)
                {
                    case (int) EXingZhangComponent.Root:
                        ctrl = m_Equip[0];
                        break;
                    case (int) EXingZhangComponent.Body:
                        ctrl = m_Equip[1];
                        break;
                    case (int) EXingZhangComponent.Eye:
                        ctrl = m_Equip[2];
                        break;
                    case (int) EXingZhangComponent.Nose:
                        ctrl = m_Equip[3];
                        break;
                    case (int) EXingZhangComponent.Mouth:
                        ctrl = m_Equip[4];
                        break;
                    case (int) EXingZhangComponent.Beard:
                        ctrl = m_Equip[5];
                        break;
                    case (int) EXingZhangComponent.Horn:
                        ctrl = m_Equip[6];
                        break;
                    default:
                        break;
                }

                if (ctrl != null)
                {
                    ctrl.rootObj.name = info.Id.ToString();
                    ctrl.rootObj.SetActive(true);
                    ctrl.IsShowBtn(true);
                    // ChangeItem has to run before ctrl.ItemData is read below. The quality effect
                    // is switched off after it, so equipped slots end without that effect.
                    ctrl.ChangeItem(info);
                    ctrl.rootTransform.Find("QualityEffect").gameObject.SetActive(false);

                    // Backgrounds are indexed by Component - 1, which the range check above keeps
                    // at zero or more. The level shows as "x" plus the number, so level 3 gives
                    // "x3".
                    m_EquipBgs[tab.Component - 1].SetActive(true);
                    m_EquipBgs[tab.Component - 1].transform.Find("Level").GetComponent<UILabel>().text = "x" + info.Level;
                    m_EquipBgs[tab.Component - 1].transform.Find("Name").GetComponent<UILabel>().text = ctrl.ItemData.Name;
                }
            }
        }
    }

    void GetEquitList()
    {
        m_EquipList.Clear();
        m_EquipList.AddRange(XingZhangdata.EquipList);
    }

    void RefreshBagBySelectType()
    {
        m_WrapContentHelper.ResetScroll();
        m_BagList.Clear();
        GetBagListBySelect();
        // 125 equals BAG_CAPACITY / BAG_COLUMNS (500 / 4). OnRenderWrapContent draws any index at
        // or past m_BagList.Count as an empty row.
        m_WrapContentHelper.Refresh(125);
    }

    /// <summary>
    /// Splits the whole bag into rows without sorting or filtering it.
    /// </summary>
    void GetBagList()
    {
        Debug.Log(" get bag list ");

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> bagList =
            new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();

        bagList.AddRange((XingZhangdata.BagItemList));

        int totalCount = bagList.Count / BAG_COLUMNS;
        int lastCount = bagList.Count % BAG_COLUMNS;

        for (int i = 0; i < totalCount; i++)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> columList =
                new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();

            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                columList.Add(bagList[i*BAG_COLUMNS + j]);
            }

            m_BagList.Add(columList);
        }

        if (lastCount > 0)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> columList =
                new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();

            for (int i = 0; i < lastCount; i++)
            {
                columList.Add(bagList[totalCount*BAG_COLUMNS + i]);
            }

            m_BagList.Add(columList);
        }
    }
    
    /// <summary>
    /// Copies the bag, sorts it with XingZhangdata.CompareTo, keeps the items that pass the
    /// station, tier and season filters, then cuts the result into rows of BAG_COLUMNS.
    /// </summary>
    void GetBagListBySelect()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> bagList =
            new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();

        bagList.AddRange((XingZhangdata.BagItemList));

        bagList.Sort(XingZhangdata.CompareTo);

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> NewBagList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();
        //阶
        for (int i = 0; i < bagList.Count; i++)
        {
            var info = bagList[i];
            // Items whose Id has no Tab_XingZhangItemBase row are dropped whatever the filters
            // are.
            if (DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(info.Id) == null)
                continue;

            // With no station chosen, only the tier and season checks apply, and each is skipped
            // when its entry is -1.
            if (m_SelectIndex[0] == -1)
            {
                if (m_SelectIndex[1] == -1 && m_SelectIndex[2] == -1)
                {
                    NewBagList.Add(bagList[i]);
                }
                else if (m_SelectIndex[1] == -1 && m_SelectIndex[2] != -1)
                {
                    if (info.SeasonId == m_SelectIndex[2])
                    {
                        NewBagList.Add(bagList[i]);
                    }
                }
                else if (m_SelectIndex[1] != -1)
                {
                    if (m_SelectIndex[2] == -1)
                    {
                        if (info.Step == m_SelectIndex[1])
                        {
                            NewBagList.Add(bagList[i]);
                        }
                    }
                    else
                    {
                        if (info.Step == m_SelectIndex[1] && info.SeasonId == m_SelectIndex[2])
                        {
                            NewBagList.Add(bagList[i]);
                        }
                    }
                }
            }
            else
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit item = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit();
                // With a station chosen, only steps from SiftLimit - 10 to SiftLimit pass first.
                // For example, SiftLimit 30 keeps steps 20 through 30, eleven values, before the
                // same tier and season checks.
                if (info.Step <= SiftLimit && info.Step >= SiftLimit - 10)
                {
                    item = bagList[i];
                    if (m_SelectIndex[1] == -1 && m_SelectIndex[2] == -1)
                    {
                        NewBagList.Add(item);
                    }
                    else if (m_SelectIndex[1] == -1 && m_SelectIndex[2] != -1)
                    {
                        if (item.SeasonId == m_SelectIndex[2])
                        {
                            NewBagList.Add(item);
                        }
                    }
                    else if (m_SelectIndex[1] != -1)
                    {
                        if (m_SelectIndex[2] == -1)
                        {
                            if (item.Step == m_SelectIndex[1])
                            {
                                NewBagList.Add(item);
                            }
                        }
                        else
                        {
                            if (item.Step == m_SelectIndex[1] && item.SeasonId == m_SelectIndex[2])
                            {
                                NewBagList.Add(item);
                            }
                        }
                    }
                }
            }
        }

        // For example, 10 items give totalCount 2 and lastCount 2, so rows of 4, 4 and 2. An empty
        // result adds no rows.
        int totalCount = NewBagList.Count / BAG_COLUMNS;
        int lastCount = NewBagList.Count % BAG_COLUMNS;

        for (int i = 0; i < totalCount; i++)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> columList =
                new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();

            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                columList.Add(NewBagList[i * BAG_COLUMNS + j]);
            }

            m_BagList.Add(columList);
        }

        if (lastCount > 0)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> columList =
                new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit>();

            for (int i = 0; i < lastCount; i++)
            {
                columList.Add(NewBagList[totalCount * BAG_COLUMNS + i]);
            }

            m_BagList.Add(columList);
        }
    }
    
    /// <summary>
    /// The helper calls this for row nIndex, and it fills the row's four child cells.
    /// </summary>
    void OnRenderWrapContent(GameObject vObj, int nIndex)
    {
        if (vObj == null)
        {
            return;
        }
        
        // Rows past the filtered list still show four empty cells.
        if (nIndex >= m_BagList.Count)
        {
            vObj.SetActive(true);
            for (int i = 0; i < 4; i++)
            {
                GameObject go = vObj.transform.GetChild(i).gameObject;
                go.SetActive(true);
                XingZhangItemCtrl ctrl = CheckAndAddComp<XingZhangItemCtrl>(go);
                ctrl.ChangeItem(null);
            }
            return;
        }
        vObj.SetActive(true);

        if (m_BagList[nIndex] == null)
            return;

        for (int i = 0; i < 4; i++)
        {
            GameObject go = vObj.transform.GetChild(i).gameObject;

            go.SetActive(true);
            // Cells past the row's length, which happens only in the last row, are shown empty.
            if (i < m_BagList[nIndex].Count)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit info = m_BagList[nIndex][i];

                if (info == null)
                    continue;

                go.name = info.Id.ToString();

                XingZhangItemCtrl ctrl = CheckAndAddComp<XingZhangItemCtrl>(go);

                // Clearing before adding keeps a recycled cell from piling up click handlers
                // across renders.
                ctrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                ctrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ctrl.OnBtnOnClick));

                ctrl.ChangeItem(info);
                ctrl.IsShowBtn(true);
            }
            else
            {
                //空格子
                XingZhangItemCtrl ctrl = CheckAndAddComp<XingZhangItemCtrl>(go);

                ctrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                ctrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ctrl.OnBtnOnClick));
                ctrl.ChangeItem(null);
            }
        }
    }

    #endregion

    /// <summary>
    /// With no station, SiftLimit is 10; otherwise it is ten times the station index, so station 3
    /// gives 30.
    /// </summary>
    void SetLimitJieSift()
    {
        if (m_SelectIndex[0] == -1)
        {
            SiftLimit = 10;
        }
        else
        {
            SiftLimit = m_SelectIndex[0] * 10;
        }
    }

    #region 按赛季筛选

    void InitSeasonSiftPanel()
    {
        Shark.TimeCheck.CheckRefreshTime(0, ERefreshType.CROSS_DAY);
        // The server time times 10000 becomes the DateTime tick count. The date is packed as a
        // YYMMDD integer (two-digit year, month, day), so later days give larger numbers within a
        // century and it can be compared with StartTime and EndTime.
        DateTime datetime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        int Serve_Time = datetime.Year % 100 * 10000 + datetime.Month * 100 + datetime.Day;
        Debug.Log("time = " + datetime + "serverTime" + Serve_Time);
        var season = DataInstance<Tab_XingZhangSeasonBase>.Instance.GetData().GetEnumerator();
        int currSession = 0;
        // Stops at the first entry, in enumeration order, whose start lies after today. Among the
        // earlier entries, the last one whose EndTime is on or after today becomes currSession; 0
        // means none matched.
        while (season.MoveNext())
        {
            var seasonTab = season.Current.Value;
            Debug.Log("season =" + seasonTab.Id + "start time =" + seasonTab.StartTime + "   end time = " + seasonTab.EndTime);
            if (Serve_Time < seasonTab.StartTime)
            {
                Debug.Log("本id = " + seasonTab.Id + "赛季尚未开始 ");
                break;
            }
            else if (Serve_Time <= seasonTab.EndTime)
            {
                currSession = seasonTab.Id;
            }
        }
        season.Dispose();

        // An empty grid first gets the "all" button; season buttons 1..currSession are then added.
        if (m_SeasonGrid.transform.childCount == 0)
        {
            GameObject btn = NGUITools.AddChild(m_SeasonGrid.gameObject, m_PerfbSiftBtn);
            btn.transform.Find("Label").GetComponent<UILabel>().text = this.XingZhangdata.GetSeasonTxt(-1);
            btn.name = ((int) EXingZhangSiftStat.All).ToString();
            UIEventListener.Get(btn).onClick = OnSeasonSiftBtnClick;
        }
        {
            // Buttons 1 to currSession are added on each call and named by season number for
            // OnSeasonSiftBtnClick to parse. With currSession 3 on an empty grid, the buttons are
            // -1, 1, 2, 3.
            if (currSession != 0)
            {
                for (int i = 1; i <= currSession; i++)
                {
                    GameObject btn = NGUITools.AddChild(m_SeasonGrid.gameObject, m_PerfbSiftBtn);
                    btn.transform.Find("Label").GetComponent<UILabel>().text = this.XingZhangdata.GetSeasonTxt(i);
                    btn.name = i.ToString();
                    UIEventListener.Get(btn).onClick = OnSeasonSiftBtnClick;
                }
            }
        }
    }

    #endregion

    #region 按阵营筛选

    /// <summary>
    /// Activates station buttons in order up to the first one whose threshold reaches maxStepInBag,
    /// and that one is the last shown; SiftLimit ends at its threshold. For example, thresholds 10,
    /// 20, 30 with maxStepInBag 25 show three buttons and leave SiftLimit at 30. If no threshold
    /// reaches it, all seven show.
    /// </summary>
    void InitStationSiftPanel()
    {
        for (int i = 0; i < idx.Length; i++)
        {
            m_StationGrid.GetChild(i).gameObject.SetActive(true);
            SiftLimit = idx[i];
            if (idx[i] >= this.maxStepInBag)
            {
                break;
            }
        }
    }

    #endregion

    #region 按阶筛选
    public int maxStepInBag;

    /// <summary>
    /// Makes sure the grid holds ten tier buttons plus a final "all" button named -1, then names
    /// and labels the ten.
    /// </summary>
    void InitJieSiftPanel()
    {
        if (m_JieGrid.transform.childCount == 0)
        {
            for (int i = 0; i < 10; i++)
            {
                NGUITools.AddChild(m_JieGrid.gameObject, m_PerfbSiftBtn);
            }

            //全部
            GameObject btn = NGUITools.AddChild(m_JieGrid.gameObject, m_PerfbSiftBtn);
            btn.name = ((int)EXingZhangSiftStat.All).ToString();
            btn.transform.Find("Label").GetComponent<UILabel>().text = this.XingZhangdata.GetSeasonTxt(-1);
            UIEventListener.Get(btn).onClick = OnJieSiftBtnClick;
        }

        // When SiftLimit is -1, the ten buttons are named 0 through 9.
        if (SiftLimit == -1)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject btn = m_JieGrid.GetChild(i).gameObject;
                btn.name = i.ToString();

                btn.transform.Find("Label").GetComponent<UILabel>().text = btn.name + StrDictionary.GetClientDictionaryString("#{1671011}");

                UIEventListener.Get(btn).onClick = OnJieSiftBtnClick;
            }
        }
        else
        {
            // Otherwise the buttons before the last child, the "all" button, count down from
            // SiftLimit, so SiftLimit 30 gives 30, 29 down to 21.
            if (m_JieGrid.transform.childCount != 0)
            {
                int step = SiftLimit;
                for (int i = 0; i < m_JieGrid.transform.childCount - 1; i++)
                {
                    GameObject btn = m_JieGrid.GetChild(i).gameObject;
                    btn.name = step.ToString();
                    // Counts down from SiftLimit without changing the field.
                    step--;
                    btn.transform.Find("Label").GetComponent<UILabel>().text = btn.name + StrDictionary.GetClientDictionaryString("#{1671011}");

                    UIEventListener.Get(btn).onClick = OnJieSiftBtnClick;
                }
            }
        }
    }

    #endregion

    #region 按阵营筛选事件

    /// <summary>
    /// Parses the button name into m_SelectIndex[0], recomputes SiftLimit, then rebuilds the bag.
    /// The tier choice in m_SelectIndex[1] is kept.
    /// </summary>
    void OnStationBtnClick(GameObject go)
    {
        string str = go.name;

        m_SelectIndex[0] = int.Parse(str);
        SetLimitJieSift();

        RefreshBagBySelectType();

        m_StationBtn.transform.Find("Label").GetComponent<UILabel>().text = go.transform.Find("Label").GetComponent<UILabel>().text;
        CloseStationPanel();
        // Tier buttons are relabelled after the refresh, counting down from SiftLimit.
        InitJieSiftPanel();
    }

    #endregion

    #region 按阶筛选事件

    /// <summary>
    /// A button named -1 turns the tier filter off; any other name becomes the required Step. The
    /// chosen label is copied onto the dropdown button.
    /// </summary>
    void OnJieSiftBtnClick(GameObject go)
    {
        m_JieSiftPanel.SetActive(true);

        m_SelectIndex[1] = int.Parse(go.name);
        m_JieSeftBtn.transform.Find("Label").GetComponent<UILabel>().text = go.transform.Find("Label").GetComponent<UILabel>().text;
        RefreshBagBySelectType();
        CloseJieSiftPanel();
    }

    #endregion

    #region 按赛季筛选事件

    /// <summary>
    /// A button named -1 clears the season filter; any other name becomes the required SeasonId.
    /// The chosen label is copied onto the dropdown button.
    /// </summary>
    void OnSeasonSiftBtnClick(GameObject go)
    {
        m_SeasonSiftPanel.SetActive(true);

        m_SelectIndex[2] = int.Parse(go.name);
        var text = go.transform.Find("Label").GetComponent<UILabel>().text;
        m_SeasonBtn.transform.Find("Label").GetComponent<UILabel>().text = go.transform.Find("Label").GetComponent<UILabel>().text;
        RefreshBagBySelectType();
        CloseSeasonSiftPanel();
    }

    #endregion


    #region 按钮事件管理

    public void StationBtnOnClick()
    {
        m_StationPanel.SetActive(true);
        m_JieSeftBtn.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 180);
    }

    /// <summary>
    /// Opening a dropdown turns its arrow 180 degrees, and the matching Close method turns it back
    /// to 0.
    /// </summary>
    public void JieSiftOnClick()
    {
        m_JieSiftPanel.SetActive(true);
        m_JieSeftBtn.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 180);
    }

    public void SessionSifOnClick()
    {
        m_SeasonSiftPanel.SetActive(true);
        m_SeasonBtn.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 180);
    }

    private void CloseSeasonSiftPanel()
    {
        m_SeasonSiftPanel.SetActive(false);
        m_SeasonBtn.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 0);
    }

    private void CloseStationPanel()
    {
        m_StationPanel.SetActive(false);
        m_StationBtn.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 0);
    }

    private void CloseJieSiftPanel()
    {
        m_JieSiftPanel.SetActive(false);
        m_JieSeftBtn.transform.Find("Arrow").localRotation = Quaternion.Euler(0, 0, 0);
    }

    public void GetBtnOnClick()
    {

    }

    public void ExchangeBtnOnClick()
    {

    }

    public void AttrBtnOnClick()
    {
        // Returns at once when nothing is equipped.
        if (XingZhangdata.EquipList.Count <= 0)
        {
            return;
        }
        int addAttr = 0;

        for (int i = 0; i < XingZhangdata.EquipList.Count; i++)
        {
            int equipId = XingZhangdata.EquipList[i].Id;
            var equ = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(equipId);
            var attr = equ.BaseAttrValueList;

            addAttr += equ.BaseAttrValueList[i];
        }
    }

    public void CollectionBtnOnClick()
    {
        UIManager.ShowUI(466);//打开图鉴
    }

    public void HelpBtnOnClick()
    {
        // Literal backslash-n sequences in the dictionary text become real line breaks before the
        // box opens.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{25107}").Replace("\\n", "\n"),
                StrDictionary.GetClientDictionaryString("#{25106}"), NGUIText.Alignment.Left);
    }

    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(462);
    }

    #endregion
}
