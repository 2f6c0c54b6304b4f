/*
 * Drives a panel with seven equipment slots, red-point hints, slot effects and a filterable,
 * scrollable bag grid. Awake fills fields, binds scene objects and buttons by fixed list indices,
 * builds the wrap-content helper, draws the first state and subscribes to component enable/disable
 * events. Enabling the panel's own component subscribes to item-change, dress and undress events.
 * Each bag refresh copies the player's bag, sorts it, filters it by the three values in
 * m_SelectIndex, cuts it into rows of BAG_COLUMNS into m_BagList, and lets the helper call
 * OnRenderWrapContent for each visible row. CompareTo is the sort used when an equip slot is
 * clicked, putting that slot's component first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using static Shark.GC_DispatchEventList;

public class BenYuanMainUI : ComponentBase {
    /// <summary>
    /// 右侧滑动ScrollView
    /// </summary>
    private UIScrollView    m_ScrollView;
    /// <summary>
    /// 背包滑动内容部分，里面放置BenYuanItemCtrl
    /// </summary>
    private UICustomWrapContent m_WrapContent;
    /// <summary>
    /// 装备的Parent,放置特效
    /// </summary>
    private GameObject m_EffectParents;
    /// <summary>
    /// 阶筛选项
    /// </summary>
    private GameObject m_StepPanel;
    /// <summary>
    /// 类型筛选项
    /// </summary>
    private GameObject m_TypePanel;
    /// <summary>
    /// 部位筛选项
    /// </summary>
    private GameObject m_PartPanel;
    /// <summary>
    /// 阶
    /// </summary>
    private GameObject m_StepButton;
    /// <summary>
    /// 类型
    /// </summary>
    private GameObject m_TypeButton;
    /// <summary>
    /// 部位
    /// </summary>
    private GameObject m_PartButton;
    /// <summary>
    /// 装备位置
    /// </summary>
    BenYuanItemCtrl[] m_Equip;
    /// <summary>
    /// 装备位置红点
    /// </summary>
    GameObject[] m_RedPoints;
    /// <summary>
    /// Five slot effect objects, indexed by Component - 1 and used only for components from Liver
    /// to Spleen.
    /// </summary>
    GameObject[] m_Effects;

    #region BenYuanList
    /// <summary>
    /// 背包一行的物品数
    /// </summary>
    int BAG_COLUMNS;
    /// <summary>
    /// 背包容量
    /// </summary>
    int BAG_CAPACITY;

    /// <summary>
    /// Created in Awake from m_WrapContent; its OnRenderEvent is OnRenderWrapContent, and every bag
    /// refresh resets and refreshes it.
    /// </summary>
    UIWrapContentHelper m_WrapContentHelper;
    // 背包物品集合，对应ScrollView里的真正的GameObject控件
    List<List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>> m_BagList;
    // 存放已装备的物品
    List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> m_EquipList;
    #endregion

    #region 背包筛选选项
    enum ESelectType
    {
        /// <summary>
        /// Value before any filter click; the mask buttons later set None.
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// 阶
        /// </summary>
        Step = 1,
        /// <summary>
        /// 类型
        /// </summary>
        Type = 2,
        /// <summary>
        /// 部位
        /// </summary>
        Part = 3,
        None = 4,
    }
    /// <summary>
    /// Written by the filter clicks and mask clicks; the filtering itself reads m_SelectIndex, not
    /// this field.
    /// </summary>
    ESelectType m_SelectType;
    /// <summary>
    /// 背包选择的阶、类型、部位
    /// </summary>
    List<int> m_SelectIndex;
    /// <summary>
    /// 上一次点击的阶、类型、部位
    /// </summary>
    GameObject m_LastStepBtn, m_LastTypeBtn, m_LastPartBtn;
    /// <summary>
    /// 上一次点击的装备部位
    /// </summary>
    GameObject m_LastEquipPartBtn;
    #endregion

    /// <summary>
    /// 装备筛选部位
    /// </summary>
    int m_CurSelectComponent;
    /// <summary>
    /// Both are objList[67] and objList[68], handed to every slot and bag cell as its atlas prefab
    /// and quality effect prefab.
    /// </summary>
    GameObject m_Atlas, m_Effect;
    /// <summary>
    /// The three name arrays hold five entries each and are indexed by Component - 1 in
    /// EquipEffect, which spawns one effect from each array.
    /// </summary>
    string[] m_EffectName1;
    string[] m_EffectName2;
    string[] m_EffectName3;

    /// <summary>
    /// Reads the shared player data pool on every access, so each refresh sees the current bag and
    /// equipment lists.
    /// </summary>
    BenYuanData BenYuanData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.BenYuanData;
        }
    }

    /// <summary>
    /// Must run before InitInspector, whose loops take their lengths from these arrays; -1 in
    /// m_SelectIndex and m_CurSelectComponent means "no filter" and "no slot chosen".
    /// </summary>
    void InitVariables()
    {
        m_Equip = new BenYuanItemCtrl[7];
        m_RedPoints = new GameObject[7];
        m_Effects = new GameObject[5];
        BAG_COLUMNS = 5;
        BAG_CAPACITY = 500;
        m_BagList = new List<List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>>();
        m_EquipList = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        m_SelectType = ESelectType.Invalid;
        // Index 0 is the step filter, 1 the type filter, 2 the part filter; the click handlers
        // write the parsed button name into these.
        m_SelectIndex = new List<int>() { -1, -1, -1 };
        m_CurSelectComponent = -1;
        m_EffectName1 = new string[] { "BG_UI_benyuan_05_chuxian", "BG_UI_benyuan_06_chuxian", "BG_UI_benyuan_07_chuxian",
                "BG_UI_benyuan_08_chuxian", "BG_UI_benyuan_09_chuxian" };

        m_EffectName2 = new string[] { "BG_UI_benyuan_05_chuxian_xian1", "BG_UI_benyuan_06_chuxian_xian1", "BG_UI_benyuan_07_chuxian_xian1",
                "BG_UI_benyuan_08_chuxian_xian1", "BG_UI_benyuan_09_chuxian_xian1" };

        m_EffectName3 = new string[] { "BG_UI_benyuan_05_chuxian_xian2", "BG_UI_benyuan_06_chuxian_xian2", "BG_UI_benyuan_07_chuxian_xian2",
                "BG_UI_benyuan_08_chuxian_xian2", "BG_UI_benyuan_09_chuxian_xian2" };
    }

    /// <summary>
    /// Binds serialized objects by fixed positions. The GameObject list holds the scroll view, the
    /// wrap content, the effect parent, the three panels and three header buttons at 0..8, then 7
    /// slots, 7 red points and 5 effects, with the prefabs at 67 and 68. The button list holds step
    /// buttons at 3..23, type 24..26, part 27..34, slot buttons 35..41, masks 42..44 and the action
    /// buttons 45..48.
    /// </summary>
    void InitInspector()
    {
        AttributeList kAttrList = GetAttrList();
        List<GameObject> objList = kAttrList.m_lstGameObj;
        List<UIButton> buttonList = kAttrList.m_lstUIButton;

        m_ScrollView = objList[0].GetComponent<UIScrollView>();
        m_WrapContent = objList[1].GetComponent<UICustomWrapContent>();

        m_EffectParents = objList[2];

        m_StepPanel = objList[3];
        m_TypePanel = objList[4];
        m_PartPanel = objList[5];
        m_StepButton = objList[6];
        m_TypeButton = objList[7];
        m_PartButton = objList[8];


        for (int i = 0; i < m_Equip.Length; i++)
        {
            // Slot i takes objList[9 + i], so the seven slots occupy indices 9..15.
            m_Equip[i] = CheckAndAddComp<BenYuanItemCtrl>(objList[9 + i], true);
            m_Equip[i].SetAtlasPrefab(objList[67]);
            m_Equip[i].SetQualityEffectPrefab(objList[68]);
            // Clearing first keeps each slot button at exactly one click handler even if the
            // binding runs again.
            m_Equip[i].rootObj.GetComponent<UIButton>().onClick.Clear();
            m_Equip[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_Equip[i].OnBtnOnClic));
        }

        for (int i = 0; i < m_RedPoints.Length; i++)
        {
            // Red points follow the slots: indices 16..22, one per slot in the same order.
            m_RedPoints[i] = objList[9 + m_Equip.Length + i];
        }

        for (int i = 0; i < m_Effects.Length; i++)
        {
            // Effects follow the red points: indices 23..27.
            m_Effects[i] = objList[9 + m_Equip.Length + m_RedPoints.Length + i];
        }


        // 增加 Step 1 ~ 21 选项按钮的点击事件
        UIEventListener.Get(m_StepButton).onClick = this.OnSelectBtnClick;
        UIEventListener.Get(m_TypeButton).onClick = this.OnSelectBtnClick;
        UIEventListener.Get(m_PartButton).onClick = this.OnSelectBtnClick;
        // The 21 step buttons at indices 3..23 share one handler, which tells them apart by
        // parsing their GameObject name.
        for (int i = 0; i < 21; i++)
        {
            UIEventListener.Get(buttonList[3 + i].gameObject).onClick = this.OnStepBtnClick;
        }
        // Type buttons at 24..26 and, below, part buttons at 27..34 also rely on their GameObject
        // names holding a number.
        UIEventListener.Get(buttonList[24].gameObject).onClick = this.OnTypeBtnClick;
        UIEventListener.Get(buttonList[25].gameObject).onClick = this.OnTypeBtnClick;
        UIEventListener.Get(buttonList[26].gameObject).onClick = this.OnTypeBtnClick;
        for (int i = 0; i < 8; i++)
        {
            UIEventListener.Get(buttonList[27 + i].gameObject).onClick = this.OnPartBtnClick;
        }
        // Slot filter buttons at 35..41; their names are parsed as the component to sort first.
        for (int i = 0; i < 7; i++)
        {
            UIEventListener.Get(buttonList[35 + i].gameObject).onClick = this.OnEquipPartBtnClick;
        }
        // 三个增加的 Mask 按钮事件
        buttonList[42].onClick.Add(new EventDelegate(this.OnStepMaskClick));
        buttonList[43].onClick.Add(new EventDelegate(this.OnTypeMaskClick));
        buttonList[44].onClick.Add(new EventDelegate(this.OnPartMaskClick));


        // Help, close, get and sell buttons use the NGUI onClick list rather than UIEventListener.
        buttonList[45].onClick.Add(new EventDelegate(this.OnHelpBtnClick));
        buttonList[46].onClick.Add(new EventDelegate(this.OnCloseBtnClick));
        buttonList[47].onClick.Add(new EventDelegate(this.OnGetBenYuanBtnClick));
        buttonList[48].onClick.Add(new EventDelegate(this.OnSellBtnClick));


        m_Atlas = objList[67];
        m_Effect = objList[68];
    }

    /// <summary>
    /// Order matters: variables before inspector binding, the helper before the first refresh, and
    /// RefreshEquipAndBag before Start, because InitEffect reads which slots RefreshEquip made
    /// visible.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();

        // RefreshBagBySelectType calls into this helper, so it has to exist before
        // RefreshEquipAndBag runs.
        m_WrapContentHelper = UIWrapContentHelper.Create(m_WrapContent);
        m_WrapContentHelper.OnRenderEvent = OnRenderWrapContent;

        // Filter drop-downs start closed; OnSelectBtnClick opens them.
        m_StepPanel.SetActive(false);
        m_TypePanel.SetActive(false);
        m_PartPanel.SetActive(false);

        RefreshEquipAndBag();
        // Called directly so slot effects match the slots shown by the refresh above.
        Start();
        // 嵌套界面，在Awake中无法得到OnEnable的消息，强制将其放到Awake中
        HandleOnEnable(rootObj.name);
        // These two subscriptions last until Dispose; the data subscriptions are added and dropped
        // per enable and disable through them.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ComponentOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ComponentOnDisable, HandleOnDisable);
    }
    void Start()
    {
        InitEffect();
    }
    /// <summary>
    /// Component events come for every panel, so only a name equal to this root's name goes on to
    /// subscribe to the data events.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Refresh the bag
        CEventManager.Instance.RegisterEvent(EEventType.BenYuanInfoChange, this.RefreshEquipAndBag);
        // While enabled, any change to the data rebuilds everything, and dress or undress events
        // carry the item guid to the effect handlers.
        CEventManager.Instance.RegisterEvent<Int64>(EEventType.BenYuanDressUp, this.EquipEffect);
        CEventManager.Instance.RegisterEvent<Int64>(EEventType.BenYuanUnDress, this.UnEquipEffect);
    }
    /// <summary>
    /// Mirror of HandleOnEnable for the same name check; removes the three data subscriptions.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.BenYuanInfoChange, this.RefreshEquipAndBag);
        CEventManager.Instance.UnRegisterEvent<Int64>(EEventType.BenYuanDressUp, this.EquipEffect);
        CEventManager.Instance.UnRegisterEvent<Int64>(EEventType.BenYuanUnDress, this.UnEquipEffect);
    }

    /// <summary>
    /// Drops the data subscriptions as if disabled, then the enable/disable subscriptions made in
    /// Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ComponentOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ComponentOnDisable, HandleOnDisable);
    }

    /// <summary>
    /// 刷新装备和背包
    /// </summary>
    void RefreshEquipAndBag()
    {
        // RefreshEquip must come before RefreshRedPoints, which reads each slot's active state and
        // current Item.
        RefreshBagBySelectType();
        RefreshEquip();
        RefreshRedPoints();
    }
    /// <summary>
    /// 按阶、类型、部位刷新背包
    /// </summary>
    void RefreshBagBySelectType()
    {
        // Scroll goes back to the top and old rows are dropped before the filtered rows are
        // rebuilt.
        m_WrapContentHelper.ResetScroll();
        m_BagList.Clear();
        GetBagListBySelect();
        // 500 / 5 = 100 rows; rows at or past m_BagList.Count are drawn as empty cells by
        // OnRenderWrapContent.
        m_WrapContentHelper.Refresh(BAG_CAPACITY / BAG_COLUMNS);
    }
    /// <summary>
    /// Same as RefreshBagBySelectType, but the bag is sorted with this class's CompareTo, so the
    /// slot chosen in m_CurSelectComponent comes first.
    /// </summary>
    void RefreshBagBySelectType1()
    {
        m_WrapContentHelper.ResetScroll();
        m_BagList.Clear();
        GetBagListBySelect1();
        m_WrapContentHelper.Refresh(BAG_CAPACITY / BAG_COLUMNS);
    }
    /// <summary>
    /// 刷新装备
    /// </summary>
    void RefreshEquip()
    {
        // m_EquipList becomes a fresh copy of the equipped list before the slots are redrawn.
        GetEquitList();

        // 初始化装备信息，全部置为不显示
        for (int i = 0; i < m_Equip.Length; i++)
        {
            // Hiding every slot first means a slot with nothing equipped stays hidden, which
            // RefreshRedPoints and InitEffect then read as empty.
            m_Equip[i].rootObj.SetActive(false);
        }

        for (int i = 0; i < m_EquipList.Count; i++)
        {
            var item = m_EquipList[i];
            if (item != null)
            {
                var temp = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(item.Id);
                // A missing table row or an out-of-range component returns from the whole method,
                // so later items in m_EquipList are not shown.
                if (temp == null)
                    return;
                if (temp.Component < (int)EBenYuanComponent.Liver || temp.Component > (int)EBenYuanComponent.Heart)
                    return;
                BenYuanItemCtrl ctrl = null;
                // Each component maps to a fixed slot index 0..6 from Liver to Heart; two items of
                // one component would leave the later one shown.
                switch ((EBenYuanComponent)temp.Component)
                {
                    case EBenYuanComponent.Liver:
                        ctrl = this.m_Equip[0];
                        break;
                    case EBenYuanComponent.Stomach:
                        ctrl = m_Equip[1];
                        break;
                    case EBenYuanComponent.Gallbladder:
                        ctrl = m_Equip[2];
                        break;
                    case EBenYuanComponent.Lung:
                        ctrl = m_Equip[3];
                        break;
                    case EBenYuanComponent.Spleen:
                        ctrl = m_Equip[4];
                        break;
                    case EBenYuanComponent.Kidney:
                        ctrl = m_Equip[5];
                        break;
                    case EBenYuanComponent.Heart:
                        ctrl = m_Equip[6];
                        break;
                }

                if (null != ctrl)
                {
                    // The slot object is renamed to the item Id.
                    ctrl.rootObj.name = item.Id.ToString();
                    ctrl.rootObj.SetActive(true);
                    ctrl.IsShowBtn(true);
                    ctrl.ChangeItem(item);
                }
            }
        }
    }

    /// <summary>
    /// Clears all red points, then sets each by slot state: an empty slot lights up when the bag
    /// holds an item for component i + 1, and a filled slot lights up when
    /// BenYuanData.IsItemMaxLevel returns true for its item.
    /// </summary>
    void RefreshRedPoints()
    {
        for (int i = 0; i < m_RedPoints.Length; i++)
        {
            m_RedPoints[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_Equip.Length; i++)
        {
            // Slot emptiness is read from the active state RefreshEquip just set.
            if (!m_Equip[i].rootObj.activeSelf)
            {
                // 身上没装备 并且 背包里有这个部位的装备时， 显示
                if (BenYuanData.FindItemByComponetInBag((EBenYuanComponent)(i + 1)))
                {
                    m_RedPoints[i].SetActive(true);
                }
            }
            else
            {
                var item = m_Equip[i].Item;
                if (BenYuanData.IsItemMaxLevel(item))
                {
                    m_RedPoints[i].SetActive(true);
                }
                else
                {
                    m_RedPoints[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs from Awake only; it covers the first five slots, matching the five effects, and shows
    /// an effect exactly where the slot is visible.
    /// </summary>
    void InitEffect()
    {
        for (int i = 0; i < m_Effects.Length; i++)
        {
            if (m_Equip[i].rootObj.activeSelf)
            {
                m_Effects[i].SetActive(true);
            }
            else
            {
                m_Effects[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// 装备时出现特效动画
    /// </summary>
    void EquipEffect(Int64 lGuid)
    {
        // The guid is looked up among equipped items, so the event has to come after the item
        // reached the equip list.
        var item = BenYuanData.GetBenYuanItemInEquipByGuid(lGuid);
        if (item == null)
        {
            return;
        }
        Tab_BenYuanItemBase temp = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(item.Id);
        if (null == temp)
        {
            return;
        }
        // Only the first five components have entries in the name arrays and m_Effects, so the
        // other two get no effect.
        if (temp.Component >= (int)EBenYuanComponent.Liver && temp.Component <= (int)EBenYuanComponent.Spleen)
        {
            // Spawns one effect from each of the three name arrays under m_EffectParents.
            EffectManager.Instance.CreateEffect("UIEffect/" + m_EffectName1[temp.Component - 1], m_EffectParents, 0, "UIEffect/" + m_EffectName1[temp.Component - 1], 500);
            EffectManager.Instance.CreateEffect("UIEffect/" + m_EffectName2[temp.Component - 1], m_EffectParents, 0, "UIEffect/" + m_EffectName2[temp.Component - 1], 500);
            EffectManager.Instance.CreateEffect("UIEffect/" + m_EffectName3[temp.Component - 1], m_EffectParents, 0, "UIEffect/" + m_EffectName3[temp.Component - 1], 500);
            // The slot's own effect turns on through EffectAppear after 0.5 seconds.
            StartCoroutineManager.inst.ProcessFun(EffectAppear(m_Effects[temp.Component - 1]));
        }
    }
    /// <summary>
    /// 脱下装备时隐藏装备坑位特效
    /// </summary>
    void UnEquipEffect(Int64 lGuid)
    {
        // The guid is looked up in the bag, so the handler only acts once the undressed item is
        // listed there; otherwise the slot effect stays on.
        var item = BenYuanData.GetBenYuanItemInBagByGuid(lGuid);
        if (item == null)
        {
            return;
        }
        Tab_BenYuanItemBase temp = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(item.Id);
        if (null == temp)
        {
            return;
        }
        if (temp.Component >= (int)EBenYuanComponent.Liver && temp.Component <= (int)EBenYuanComponent.Spleen)
        {
            m_Effects[temp.Component - 1].SetActive(false);
        }
    }
    /// <summary>
    /// Waits half a second, then shows the object; it runs through StartCoroutineManager.
    /// </summary>
    IEnumerator EffectAppear(GameObject effect)
    {
        yield return new WaitForSeconds(0.5f);
        effect.SetActive(true);
    }

    /// <summary>
    /// 除开已装备的物品数据集合。
    /// </summary>
    void GetBagListBySelect()
    {
        // Filters a sorted copy of the bag into rows. The copy is what gets sorted, so
        // BenYuanData.BagList keeps its order.
        var list = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        list.AddRange(BenYuanData.BagList);
        list.Sort(BenYuanData.CompareTo);

        // Items whose table row is missing are skipped under every filter.
        List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> m_AllBagList = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        for (int i = 0; i < list.Count; i++)
        {
            GC_SearchFriend_Ret.SMDBenYuanItemUnit item = list[i];
            Tab_BenYuanItemBase temp = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(item.Id);
            if (temp != null)
            {
                // Each branch handles one mix of active filters (non -1). Any active filter drops
                // items with Component 0. Step keeps Step from 1 up to the chosen value, so step 3
                // keeps steps 1, 2 and 3. Type 1 keeps Quality 2, type 2 keeps Quality above 2,
                // and any other type value keeps nothing. Part keeps Component equal to the chosen
                // value when it is above 0.
                if (m_SelectIndex[0] == -1 && m_SelectIndex[1] == -1 && m_SelectIndex[2] == -1)
                {
                    m_AllBagList.Add(list[i]);
                }
                else if (m_SelectIndex[1] == -1 && m_SelectIndex[2] == -1)
                {
                    if (temp.Component != 0 && temp.Step > 0 && temp.Step <= m_SelectIndex[0])
                    {
                        m_AllBagList.Add(list[i]);
                    }
                }
                else if (m_SelectIndex[0] == -1 && m_SelectIndex[2] == -1)
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[1] == 1 && temp.Quality == 2)
                        {
                            m_AllBagList.Add(list[i]);
                        }
                        else if (m_SelectIndex[1] == 2 && temp.Quality > 2)
                        {
                            m_AllBagList.Add(list[i]);
                        }
                    }
                }
                else if (m_SelectIndex[0] == -1 && m_SelectIndex[1] == -1)
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2])
                        {
                            m_AllBagList.Add(list[i]);
                        }
                    }
                }
                else if (m_SelectIndex[2] == -1)
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[1] == 1)
                        {
                            if (temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Quality == 2)
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                        else if (m_SelectIndex[1] == 2)
                        {
                            if (temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Quality > 2)
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                    }
                }
                else if (m_SelectIndex[1] == -1)
                {
                    if (temp.Component != 0 && m_SelectIndex[2] > 0 && temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Component == m_SelectIndex[2])
                    {
                        m_AllBagList.Add(list[i]);
                    }
                }
                else if (m_SelectIndex[0] == -1)
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[1] == 1)
                        {
                            if (m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2] && temp.Quality == 2)
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                        else if (m_SelectIndex[1] == 2)
                        {
                            if (m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2] && temp.Quality > 2)
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                    }
                }
                else
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[1] == 1)
                        {
                            if (temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Quality == 2 && m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2])
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                        else if (m_SelectIndex[1] == 2)
                        {
                            if (temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Quality > 2 && m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2])
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                    }
                }
            }
        }

        // Cuts the kept items into rows of BAG_COLUMNS; 12 items give rows = 2 and extra = 2, so
        // three rows of 5, 5 and 2.
        int rows = m_AllBagList.Count / BAG_COLUMNS;
        int extra = m_AllBagList.Count % BAG_COLUMNS;
        for (int i = 0; i < rows; i++)
        {
            List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> itemList = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                itemList.Add(m_AllBagList[i * BAG_COLUMNS + j]);
            }
            m_BagList.Add(itemList);
        }
        // A partial last row is stored short; OnRenderWrapContent fills its missing cells as
        // empty.
        if (extra > 0)
        {
            List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> itemList = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            for (int j = 0; j < extra; j++)
            {
                itemList.Add(m_AllBagList[rows * BAG_COLUMNS + j]);
            }
            m_BagList.Add(itemList);
        }
    }
    /// <summary>
    /// 装备类型筛选背包
    /// </summary>
    void GetBagListBySelect1()
    {
        // Same filter and row-cutting as GetBagListBySelect, but the sort is this class's
        // CompareTo, which reads m_CurSelectComponent.
        var list = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        list.AddRange(BenYuanData.BagList);
        list.Sort(CompareTo);

        List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> m_AllBagList = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
        for (int i = 0; i < list.Count; i++)
        {
            GC_SearchFriend_Ret.SMDBenYuanItemUnit item = list[i];
            Tab_BenYuanItemBase temp = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(item.Id);
            if (temp != null)
            {
                if (m_SelectIndex[0] == -1 && m_SelectIndex[1] == -1 && m_SelectIndex[2] == -1)
                {
                    m_AllBagList.Add(list[i]);
                }
                else if (m_SelectIndex[1] == -1 && m_SelectIndex[2] == -1)
                {
                    if (temp.Component != 0 && temp.Step > 0 && temp.Step <= m_SelectIndex[0])
                    {
                        m_AllBagList.Add(list[i]);
                    }
                }
                else if (m_SelectIndex[0] == -1 && m_SelectIndex[2] == -1)
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[1] == 1 && temp.Quality == 2)
                        {
                            m_AllBagList.Add(list[i]);
                        }
                        else if (m_SelectIndex[1] == 2 && temp.Quality > 2)
                        {
                            m_AllBagList.Add(list[i]);
                        }
                    }
                }
                else if (m_SelectIndex[0] == -1 && m_SelectIndex[1] == -1)
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2])
                        {
                            m_AllBagList.Add(list[i]);
                        }
                    }
                }
                else if (m_SelectIndex[2] == -1)
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[1] == 1)
                        {
                            if (temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Quality == 2)
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                        else if (m_SelectIndex[1] == 2)
                        {
                            if (temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Quality > 2)
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                    }
                }
                else if (m_SelectIndex[1] == -1)
                {
                    if (temp.Component != 0 && m_SelectIndex[2] > 0 && temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Component == m_SelectIndex[2])
                    {
                        m_AllBagList.Add(list[i]);
                    }
                }
                else if (m_SelectIndex[0] == -1)
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[1] == 1)
                        {
                            if (m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2] && temp.Quality == 2)
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                        else if (m_SelectIndex[1] == 2)
                        {
                            if (m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2] && temp.Quality > 2)
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                    }
                }
                else
                {
                    if (temp.Component != 0)
                    {
                        if (m_SelectIndex[1] == 1)
                        {
                            if (temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Quality == 2 && m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2])
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                        else if (m_SelectIndex[1] == 2)
                        {
                            if (temp.Step > 0 && temp.Step <= m_SelectIndex[0] && temp.Quality > 2 && m_SelectIndex[2] > 0 && temp.Component == m_SelectIndex[2])
                            {
                                m_AllBagList.Add(list[i]);
                            }
                        }
                    }
                }
            }
        }

        int rows = m_AllBagList.Count / BAG_COLUMNS;
        int extra = m_AllBagList.Count % BAG_COLUMNS;
        for (int i = 0; i < rows; i++)
        {
            List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> itemList = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            for (int j = 0; j < BAG_COLUMNS; j++)
            {
                itemList.Add(m_AllBagList[i * BAG_COLUMNS + j]);
            }
            m_BagList.Add(itemList);
        }
        if (extra > 0)
        {
            List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> itemList = new List<GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
            for (int j = 0; j < extra; j++)
            {
                itemList.Add(m_AllBagList[rows * BAG_COLUMNS + j]);
            }
            m_BagList.Add(itemList);
        }
    }

    /// <summary>
    /// Replaces m_EquipList with the current equipped list from the data pool.
    /// </summary>
    void GetEquitList()
    {
        m_EquipList.Clear();
        m_EquipList.AddRange(BenYuanData.EquipList);
    }

    /// <summary>
    /// Draws row nIndex of the wrap content into vObj. The row object is expected to have at least
    /// BAG_COLUMNS children, one per cell.
    /// </summary>
    void OnRenderWrapContent(GameObject vObj, int nIndex)
    {
        if (vObj == null)
        {
            return;
        }

        // Rows that exist in m_BagList show their items; higher rows, up to the 100 the helper
        // asks for, show only empty cells.
        if (nIndex < m_BagList.Count)
        {
            vObj.SetActive(true);
            List<GC_SearchFriend_Ret.SMDBenYuanItemUnit> itemList = m_BagList[nIndex];
            if (itemList != null)
            {
                for (int i = 0; i < BAG_COLUMNS; i++)
                {
                    var go = vObj.transform.GetChild(i).gameObject;
                    go.SetActive(true);
                    if (i < itemList.Count)
                    {
                        var item = itemList[i];
                        if (item != null)
                        {
                            // Cell objects are reused as rows scroll, so name, prefabs, click
                            // handler and item are all reset for each draw.
                            go.name = item.Id.ToString();
                            BenYuanItemCtrl ctrl = CheckAndAddComp<BenYuanItemCtrl>(go, true);
                            ctrl.SetAtlasPrefab(m_Atlas);
                            ctrl.SetQualityEffectPrefab(m_Effect);
                            // Clearing first keeps one click handler on a cell however many times
                            // it is drawn.
                            ctrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                            ctrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ctrl.OnBtnOnClic));
                            ctrl.ChangeItem(item);
                            ctrl.IsShowBtn(true);

                            // The combat arrow follows BenYuanData.CanShowCombatArrow for this
                            // item.
                            ctrl.m_Combat.SetActive(BenYuanData.CanShowCombatArrow(item));
                        }
                    }
                    else
                    {
                        // Cells past the end of a short last row get a null item and no arrow.
                        BenYuanItemCtrl ctrl = CheckAndAddComp<BenYuanItemCtrl>(go, true);
                        ctrl.SetAtlasPrefab(m_Atlas);
                        ctrl.SetQualityEffectPrefab(m_Effect);
                        ctrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                        ctrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ctrl.OnBtnOnClic));
                        ctrl.ChangeItem(null);
                        ctrl.m_Combat.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Rows beyond the data: each cell gets a null item and no arrow, without setting
            // prefabs or click handlers.
            vObj.SetActive(true);
            for (int i = 0; i < BAG_COLUMNS; i++)
            {
                var go = vObj.transform.GetChild(i).gameObject;
                go.SetActive(true);
                BenYuanItemCtrl ctrl = CheckAndAddComp<BenYuanItemCtrl>(go, true);
                ctrl.ChangeItem(null);
                ctrl.m_Combat.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides all three drop-downs and resets each header arrow to 0 degrees.
    /// </summary>
    void CloseAllSelectPanel()
    {
        m_StepPanel.SetActive(false);
        m_StepButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        m_TypePanel.SetActive(false);
        m_TypeButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        m_PartPanel.SetActive(false);
        m_PartButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }

    /// <summary>
    /// 点击 Step,Type,Part 三个按钮
    /// </summary>
    public void OnSelectBtnClick(GameObject go)
    {
        // Opens the clicked header's drop-down and turns its arrow 180 degrees; other panels are
        // left as they are.
        if (go == m_StepButton)
        {
            m_StepPanel.SetActive(true);
            m_StepButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);
        }
        else if (go == m_TypeButton)
        {
            m_TypePanel.SetActive(true);
            m_TypeButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);
        }
        else if (go == m_PartButton)
        {
            m_PartPanel.SetActive(true);
            m_PartButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);
        }
    }
    /// <summary>
    /// 点击 Step 按钮
    /// </summary>
    public void OnStepBtnClick(GameObject go)
    {
        // Clicking the same option again changes nothing and only closes the panels. A name that
        // does not parse as an int still becomes the last button but leaves the filter unchanged.
        if (m_LastStepBtn != go)
        {
            int temp = -1;
            if (Int32.TryParse(go.name, out temp))
            {
                m_SelectType = ESelectType.Step;
                // The step filter keeps Step from 1 up to this value; the header label shows the
                // text BenYuanData.GetJieLvl3 gives for it.
                m_SelectIndex[0] = temp;
                RefreshBagBySelectType();

                m_StepButton.transform.Find("Label").GetComponent<UILabel>().text = BenYuanData.GetJieLvl3(temp);
            }

            m_LastStepBtn = go;
        }
        // Every option click closes all three drop-downs, changed or not.
        CloseAllSelectPanel();
    }
    /// <summary>
    /// 点击 Type 按钮
    /// </summary>
    public void OnTypeBtnClick(GameObject go)
    {
        // Same pattern as OnStepBtnClick, writing the type value to m_SelectIndex[1]; only values
        // 1 and 2 keep any items.
        if (m_LastTypeBtn != go)
        {
            int temp = -1;
            if (Int32.TryParse(go.name, out temp))
            {
                m_SelectType = ESelectType.Type;
                m_SelectIndex[1] = temp;
                RefreshBagBySelectType();

                m_TypeButton.transform.Find("Label").GetComponent<UILabel>().text = BenYuanData.GetTypeName(temp);
            }

            m_LastTypeBtn = go;
        }
        CloseAllSelectPanel();
    }
    /// <summary>
    /// 点击 Part 按钮
    /// </summary>
    public void OnPartBtnClick(GameObject go)
    {
        // Same pattern for the part filter at m_SelectIndex[2], keeping items whose Component
        // equals the parsed value.
        if (m_LastPartBtn != go)
        {
            int temp = -1;
            if (Int32.TryParse(go.name, out temp))
            {
                m_SelectType = ESelectType.Part;
                m_SelectIndex[2] = temp;
                RefreshBagBySelectType();

                m_PartButton.transform.Find("Label").GetComponent<UILabel>().text = BenYuanData.GetComponentName1(temp);
            }

            m_LastPartBtn = go;
        }
        CloseAllSelectPanel();
    }
    /// <summary>
    /// 点击右侧的Equip 部位坑位
    /// </summary>
    public void OnEquipPartBtnClick(GameObject go)
    {
        // No repeat check: each click re-sorts. The filters in m_SelectIndex still apply, and
        // m_CurSelectComponent stays set, but the next filter click refreshes through
        // RefreshBagBySelectType, which uses BenYuanData.CompareTo instead.
        int temp = -1;
        if (Int32.TryParse(go.name, out temp))
        {
            m_CurSelectComponent = temp;
            RefreshBagBySelectType1();
        }
    }
    /// <summary>
    /// 点击 StepMask 按钮
    /// </summary>
    public void OnStepMaskClick()
    {
        // The masks only close their own drop-down and reset its arrow; the chosen filter value in
        // m_SelectIndex is left as it is.
        m_SelectType = ESelectType.None;
        m_StepPanel.SetActive(false);
        m_StepButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }
    /// <summary>
    /// 点击 TypeMask 按钮
    /// </summary>
    public void OnTypeMaskClick()
    {
        m_SelectType = ESelectType.None;
        m_TypePanel.SetActive(false);
        m_TypeButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }
    /// <summary>
    /// 点击 PartMask 按钮
    /// </summary>
    public void OnPartMaskClick()
    {
        m_SelectType = ESelectType.None;
        m_PartPanel.SetActive(false);
        m_PartButton.transform.Find("Arrow").localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }
    /// <summary>
    /// 点击 Help 按钮
    /// </summary>
    public void OnHelpBtnClick()
    {
        // Dictionary text shows with literal "\n" turned into real line breaks, left-aligned.
        HelpTipsUI.OpenWaitBox(
            StrDictionary.GetClientDictionaryString("#{25107}").Replace("\\n", "\n"),
            StrDictionary.GetClientDictionaryString("#{25106}"),
            NGUIText.Alignment.Left);
    }
    /// <summary>
    /// 点击 Close 按钮
    /// </summary>
    public void OnCloseBtnClick()
    {
        // Slot effects are hidden before the UI closes.
        for (int i = 0; i < m_Effects.Length; i++)
        {
            m_Effects[i].SetActive(false);
        }
        UIManager.CloseUI(370);

    }
    /// <summary>
    /// 点击 获取本原 按钮
    /// </summary>
    public void OnGetBenYuanBtnClick()
    {
        // The get-items UI opens only when Utils.IsInOtherWorld returns false.
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true, 0))
        {
            return;
        }
        UIManager.ShowUI(374);
    }
    /// <summary>
    /// 点击 出售 按钮
    /// </summary>
    public void OnSellBtnClick()
    {
        // With nothing to sell, a tip shows instead of the sell UI.
        if (BenYuanData.GetSellItemList().Count <= 0)
        {
            MessageTipManager.ShowTips(11658);
            return;
        }
        UIManager.ShowUI(448);
    }

    /// <summary>
    /// Sort order for the slot-priority refresh; a negative result puts unit1 first. Items with no
    /// table row go last. Different nonzero components put m_CurSelectComponent first, then
    /// ascending Component. Component 0 goes after all others. Equal components sort by higher
    /// Quality, then higher Step, then more StarCount.
    /// </summary>
    public int CompareTo(GC_SearchFriend_Ret.SMDBenYuanItemUnit unit1, GC_SearchFriend_Ret.SMDBenYuanItemUnit unit2)
    {
        Tab_BenYuanItemBase temp1 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit1.Id);
        if (temp1 == null)
        {
            // unit1 without a table row goes after unit2; if neither has one, the result is still
            // 1.
            return 1;
        }

        Tab_BenYuanItemBase temp2 = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(unit2.Id);
        if (temp2 == null)
        {
            return -1;
        }

        if (temp1.Component != temp2.Component)
        {
            if (temp1.Component != 0 && temp2.Component != 0)
            {
                // With no slot chosen (m_CurSelectComponent <= 0), two different nonzero
                // components fall through to the final return 0 and count as equal.
                if (m_CurSelectComponent > 0)
                {
                    if (temp1.Component == m_CurSelectComponent)
                    {
                        return -1;
                    }
                    else if (temp2.Component == m_CurSelectComponent)
                    {
                        return 1;
                    }
                    else
                    {
                        // Neither is the chosen slot, so lower Component goes first: Components 2
                        // and 6 give -1, with 2 ahead of 6.
                        if (temp1.Component >= temp2.Component)
                        {
                            return 1;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
            }
            else
            {
                // Exactly one side has Component 0, and that side goes last.
                if (temp1.Component == 0)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
        else
        {
            // When both Components are 0, only Quality decides, and equal Quality returns 0.
            if (temp1.Component == 0 && temp2.Component == 0)
            {
                if (temp1.Quality == temp2.Quality)
                {
                    return 0;
                }
                // Higher Quality goes first: Quality 2 against 4 gives 1, putting unit2 ahead.
                if (temp1.Quality <= temp2.Quality)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (temp1.Quality != temp2.Quality)
            {
                if (temp1.Quality <= temp2.Quality)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            else if (temp1.Step != temp2.Step)
            {
                // Same Quality: higher Step goes first.
                if (temp1.Step <= temp2.Step)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (unit1.StarCount != unit2.StarCount)
            {
                // Same Quality and Step: more stars go first; a full tie returns 0.
                if (unit1.StarCount <= unit2.StarCount)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return 0;
            }
        }

        return 0;
    }
}
