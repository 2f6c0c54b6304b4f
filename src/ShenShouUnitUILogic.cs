/*
 * Drives a screen for ShenShou units. It has a left list built from Tab_ShenShouBase, a main panel
 * with five equipment slots, attributes, skills and offer/withdraw buttons, and a bag sub-panel
 * that filters and sorts bag items by quality and star count. Awake binds widgets by fixed index
 * from an AttributeList, wires clicks, creates hidden effect copies, fills the bag slots, then
 * picks a starting unit and simulates a click on it. All game state is read from ShenShouData on
 * each refresh. Buttons only send network requests; panels are redrawn when CEventManager events
 * arrive, and those handlers are registered in OnEnable and removed in OnDisable. CurId is the
 * selection every redraw reads, while QualityMask, StarMask and CurSelectComponent steer the bag
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Games;
using UnityEngine;
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using Shark;

/// <summary>
/// UI logic component. Apart from the current unit, bag filters, selected component and effect
/// instances, it holds no game data of its own.
/// </summary>
public class ShenShouUnitUILogic : ComponentBase
{
    #region 界面变量

    /// <summary>
    /// 神兽单位
    /// </summary>
    private GameObject ShenShouUnit;

    /// <summary>
    /// 神兽单位列表
    /// </summary>
    private UIGrid UnitList;

    /// <summary>
    /// 滚动框
    /// </summary>
    private UIScrollView ScrollView;

    /// <summary>
    /// 神兽装备
    /// </summary>
    private ShenShouItemCtrl[] EquipList = new ShenShouItemCtrl[5];

    /// <summary>
    /// 图标
    /// </summary>
    private GrayUISprite Icon;

    /// <summary>
    /// 上阵数量
    /// </summary>
    private UILabel SelectCount;

    /// <summary>
    /// 满背景
    /// </summary>
    private GameObject FullSelectBg;

    /// <summary>
    /// 未满背景
    /// </summary>
    private GameObject UnFullSelectBg;

    /// <summary>
    /// 描述
    /// </summary>
    private UILabel EquipDesc;

    /// <summary>
    /// 已激活属性列表
    /// </summary>
    private Transform ActiveAttrList;

    /// <summary>
    /// 未激活属性列表
    /// </summary>
    private Transform InActiveAttrList;

    /// <summary>
    /// 技能列表
    /// </summary>
    private UIGrid SkillList;

    /// <summary>
    /// 技能图标
    /// </summary>
    private GameObject SkillUnit;

    /// <summary>
    /// 供奉按钮
    /// </summary>
    private UIButton SelectBtn;

    /// <summary>
    /// 取消供奉按钮
    /// </summary>
    private GameObject UnSelectBtn;

    /// <summary>
    /// 背包装备红点
    /// </summary>
    private GameObject BagRedPoint;

    /// <summary>
    /// 上阵红点
    /// </summary>
    private GameObject SelectRedPoint;

    /// <summary>
    /// 增加上阵数量界面
    /// </summary>
    private GameObject AddSelectCountPanel;

    /// <summary>
    /// 增加界面描述
    /// </summary>
    private UILabel AddSelectDesc;

    /// <summary>
    /// 要激活的道具
    /// </summary>
    private UIItemCtrl AddSelectItem;

    /// <summary>
    /// 增加按钮
    /// </summary>
    private UIButton AddSelectBtn;

    /// <summary>
    /// 背包界面
    /// </summary>
    private GameObject BagPanel;

    /// <summary>
    /// 神兽装备
    /// </summary>
    private ShenShouItemCtrl[] BagEquipList = new ShenShouItemCtrl[5];

    /// <summary>
    /// 图标
    /// </summary>
    private GrayUISprite BagIcon;

    /// <summary>
    /// 描述
    /// </summary>
    private UILabel BagDesc;

    /// <summary>
    /// 背包列表
    /// </summary>
    private WrapScrollViewContent BagItemList;

    /// <summary>
    /// 背包物品
    /// </summary>
    private GameObject BagItemUnit;

    /// <summary>
    /// 品质列表滚动条
    /// </summary>
    private UIScrollView QualityScrollView;

    /// <summary>
    /// 品质列表
    /// </summary>
    private Transform QualityMaskList;

    /// <summary>
    /// 当前品质
    /// </summary>
    private UILabel BagQuality;

    /// <summary>
    /// 选品质界面
    /// </summary>
    private GameObject SelectQualityPanel;

    /// <summary>
    /// 星星列表
    /// </summary>
    private Transform StarMaskList;

    /// <summary>
    /// 星数列表滚动条
    /// </summary>
    private UIScrollView StarScrollView;

    /// <summary>
    /// 筛选按钮上的星数
    /// </summary>
    private UILabel BagStarCount;

    /// <summary>
    /// 选星界面
    /// </summary>
    private GameObject SelectStartCountPanel;

    /// <summary>
    /// 一键卸下
    /// </summary>
    private UIButton QuickUnEquipBtn;

    /// <summary>
    /// 装备特效
    /// </summary>
    private GameObject EquipEffectPrefab;

    /// <summary>
    /// 装备特效父节点
    /// </summary>
    private Transform[] EquipEffectParent = new Transform[5];

    /// <summary>
    /// 选中或取消特效父节点
    /// </summary>
    private Transform SelectEffectParent;

    /// <summary>
    /// 选中特效
    /// </summary>
    private GameObject SelectEffectPrefab;

    /// <summary>
    /// 激活特效
    /// </summary>
    private GameObject ActiveEffectPrefab;

    /// <summary>
    /// 背包装备特效
    /// </summary>
    private GameObject BagEquipEffectPrefab;

    /// <summary>
    /// 装备特效父节点
    /// </summary>
    private Transform[] BagEquipEffectParent = new Transform[5];

    /// <summary>
    /// 选中或取消特效
    /// </summary>
    private Transform BagSelectEffectParent;

    /// <summary>
    /// 选中特效
    /// </summary>
    private GameObject BagSelectEffectPrefab;

    /// <summary>
    /// 激活特效
    /// </summary>
    private Transform BagActiveEffectParent;

    /// <summary>
    /// 激活特效
    /// </summary>
    private GameObject BagActiveEffectPrefab;

    #endregion

    #region 变量
    /// <summary>
    /// 当前神兽
    /// </summary>
    private int CurId = -1;

    /// <summary>
    /// 品质
    /// </summary>
    private int QualityMask = -1;

    /// <summary>
    /// 星数
    /// </summary>
    private int StarMask = -1;

    /// <summary>
    /// 当前选中部位
    /// </summary>
    private int CurSelectComponent = -1;

    /// <summary>
    /// 背包列表
    /// </summary>
	private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> BagList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();

    /// <summary>
    /// 装备特效
    /// </summary>
    private GameObject[] EquipEffect = new GameObject[5];

    /// <summary>
    /// 选中或取消特效
    /// </summary>
    private GameObject SelectEffect = null;

    /// <summary>
    /// 激活特效
    /// </summary>
    private GameObject ActiveEffect = null;

    /// <summary>
    /// 背包装备特效
    /// </summary>
    private GameObject[] BagEquipEffect = new GameObject[5];

    /// <summary>
    /// 选中或取消特效
    /// </summary>
    private GameObject BagSelectEffect = null;

    /// <summary>
    /// 激活特效
    /// </summary>
    private GameObject BagActiveEffect = null;
    #endregion

    #region 属性
    /// <summary>
    /// 数据
    /// </summary>
	private ShenShouData ShenShouData
    {
        // Reads through to the shared player data pool on every access, so each redraw sees
        // whatever the latest events have stored there.
        get { return GameManager.gameManager.PlayerDataPool.ShenShouData; }
    }

    /// <summary>
    /// AttributeList on rootTransform. Every widget below is taken from its m_lstGameObj and
    /// m_lstUIButton lists by fixed index, so reordering those lists in the prefab silently rebinds
    /// widgets.
    /// </summary>
    AttributeList m_attrlist;
    #endregion

    #region 功能
    /// <summary>
    /// Order matters here. InitBind must run before InitClick, which walks QualityMaskList and
    /// StarMaskList. It must also run before the effect copies are made, because it assigns the
    /// prefabs and parents those loops use.
    /// </summary>
    public override void Awake()
    {
        // The six prefab fields are cleared here and then filled by InitBind two steps later.
        EquipEffectPrefab = null;
        SelectEffectPrefab = null;
        ActiveEffectPrefab = null;
        BagEquipEffectPrefab = null;
        BagSelectEffectPrefab = null;
        BagActiveEffectPrefab = null;
        InitBind();
        InitClick();

        // One equip effect copy per slot, under the parent with the same index. EquipEffect[i]
        // pairs with EquipList[i], so InitEquipPanel can toggle it per slot.
        for (int i = 0; i < EquipEffect.Length; i++)
        {
            EquipEffect[i] = GameObject.Instantiate(EquipEffectPrefab, EquipEffectParent[i].transform) as GameObject;
            EquipEffect[i].SetActive(false);
        }
        // The select effect and the activate effect both hang under SelectEffectParent. They start
        // hidden and are switched by InitEquipPanel and OnSelectorUnSelect.
        SelectEffect = GameObject.Instantiate(SelectEffectPrefab, SelectEffectParent) as GameObject;
        SelectEffect.SetActive(false);
        ActiveEffect = GameObject.Instantiate(ActiveEffectPrefab, SelectEffectParent) as GameObject;
        ActiveEffect.SetActive(false);
        // Same per-slot pairing for the bag panel: BagEquipEffect[i] follows BagEquipList[i] in
        // ShowBagEffect.
        for (int i = 0; i < BagEquipEffect.Length; i++)
        {
            BagEquipEffect[i] = GameObject.Instantiate(BagEquipEffectPrefab, BagEquipEffectParent[i].transform) as GameObject;
            BagEquipEffect[i].SetActive(false);
        }
        // The bag select and bag activate effects are both placed under BagSelectEffectParent.
        BagSelectEffect = GameObject.Instantiate(BagSelectEffectPrefab, BagSelectEffectParent) as GameObject;
        BagSelectEffect.SetActive(false);
        BagActiveEffect = GameObject.Instantiate(BagActiveEffectPrefab, BagSelectEffectParent) as GameObject;
        BagActiveEffect.SetActive(false);

        //初始化背包界面
        InitBagItemList();

        //获取初始界面状态
        CurId = GetInitCurId();
        // Builds or refreshes the rows, each named after its table key, and scrolls to the row of
        // CurId, which was chosen just above.
        InitLeftList();
        // Falls back to the first row when no row is named after CurId.
        GameObject go = this.UnitList.transform.GetChild(0).gameObject;
        Transform child = this.UnitList.transform.Find(CurId.ToString());
        if (child != null)
        {
            go = child.gameObject;
        }
        // The simulated click parses the row name back into CurId, marks that row by disabling its
        // button, and draws the equipment and attribute panels.
        OnShenShouUnitBtnClick(go);

        // Registers the event handlers and red points at creation time, before Start hides the bag
        // panel.
        OnEnable();

        Start();
    }

    /// <summary>
    /// Also called directly from Awake, so the bag panel starts hidden.
    /// </summary>
    void Start()
    {
        this.BagPanel.SetActive(false);
    }

    /// <summary>
    /// 激活
    /// </summary>
    public void OnEnable()
    {
        // Each registration has a matching UnRegisterEvent in OnDisable with the same generic
        // arguments and handler, so enabling and disabling can repeat without stacking handlers.
        CEventManager.Instance.RegisterEvent(EEventType.ShenShou_AddorDelete, OnAddorDeleteShenShouItem);
        CEventManager.Instance.RegisterEvent<long, bool>(EEventType.ShenShou_Equip, OnEquipOrUnEquip);
        CEventManager.Instance.RegisterEvent(EEventType.ShenShou_QuickUnEquip, OnQuickUnEquip);
        CEventManager.Instance.RegisterEvent(EEventType.ShenShou_SelectUnSelect, this.OnSelectorUnSelect);
        CEventManager.Instance.RegisterEvent(EEventType.ShenShou_AddMaxCount, OnAddShenShouMaxSelectCount);
        CEventManager.Instance.RegisterEvent<GameObject>(EEventType.ShenShou_ShowAddMaxCountBtnClick, OnShowAddSelectCountBtnClick);

        // Refreshes red points on each enable, so they reflect the data as it is when the panel
        // shows again.
        UpdateRedPoint();
    }

    /// <summary>
	/// 隐藏
	/// </summary>
	public void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ShenShou_AddorDelete, OnAddorDeleteShenShouItem);
        CEventManager.Instance.UnRegisterEvent<long, bool>(EEventType.ShenShou_Equip, OnEquipOrUnEquip);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShenShou_QuickUnEquip, OnQuickUnEquip);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShenShou_SelectUnSelect, this.OnSelectorUnSelect);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShenShou_AddMaxCount, OnAddShenShouMaxSelectCount);
        CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.ShenShou_ShowAddMaxCountBtnClick, OnShowAddSelectCountBtnClick);

        // The activate effect is switched off so it is not left showing. OnSelectorUnSelect
        // restarts it by turning it off and on again.
        ActiveEffect.SetActive(false);
    }

    /// <summary>
	/// 释放
	/// </summary>
	override public void Dispose()
    {
        // Unregisters events first; the fields nulled below would otherwise still be reachable
        // from event callbacks.
        OnDisable();

        // Removes click delegates from buttons 0 to 13 of m_lstUIButton, then from the six quality
        // buttons and the four star buttons wired in InitClick.
        for (int i = 0; i < 14; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }
        for (int i = 0; i < 6; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(QualityMaskList.GetChild(i).GetComponent<UIButton>());
        }
        for (int i = 0; i < 4; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(StarMaskList.GetChild(i).GetComponent<UIButton>());
        }

        // Object 23 had EventDelegates to BtnOnClick added in InitBind, once through itemCtrl and
        // once through AddSelectItem.
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstGameObj[23].GetComponent<UIButton>());

        // From here on every widget, array and effect reference is dropped, so this instance
        // cannot be drawn again after Dispose.
        ShenShouUnit = null;
        UnitList = null;
        ScrollView = null;
        EquipList = null;
        Icon = null;
        SelectCount = null;
        FullSelectBg = null;
        UnFullSelectBg = null;
        EquipDesc = null;
        ActiveAttrList = null;
        InActiveAttrList = null;
        SkillList = null;
        SkillUnit = null;
        SelectBtn = null;
        UnSelectBtn = null;
        BagRedPoint = null;
        SelectRedPoint = null;
        AddSelectCountPanel = null;
        AddSelectDesc = null;
        AddSelectItem = null;
        AddSelectBtn = null;
        BagPanel = null;
        BagEquipList = null;
        BagIcon = null;
        BagDesc = null;
        BagItemList = null;
        BagItemUnit = null;
        QualityScrollView = null;
        QualityMaskList = null;
        BagQuality = null;
        SelectQualityPanel = null;
        StarMaskList = null;
        StarScrollView = null;
        BagStarCount = null;
        SelectStartCountPanel = null;
        QuickUnEquipBtn = null;
        EquipEffectPrefab = null;
        EquipEffectParent = null;
        SelectEffectParent = null;
        SelectEffectPrefab = null;
        ActiveEffectPrefab = null;
        BagEquipEffectPrefab = null;
        BagEquipEffectParent = null;
        BagSelectEffectParent = null;
        BagSelectEffectPrefab = null;
        BagActiveEffectParent = null;
        BagActiveEffectPrefab = null;
        BagList = null;
        EquipEffect = null;
        SelectEffect = null;
        ActiveEffect = null;
        BagEquipEffect = null;
        BagSelectEffect = null;
        BagActiveEffect = null;
        m_attrlist = null;
    }
    #endregion

    #region 绑定

    /// <summary>
    /// Assigns UIEventListener.onClick, which replaces any earlier handler rather than adding one.
    /// The quality and star children share one handler each, which reads the filter value from the
    /// clicked object's name.
    /// </summary>
    private void InitClick()
    {
        //增加上阵数量
        UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = OnShowAddSelectCountBtnClick;
        //技能按钮
        UIEventListener.Get(m_attrlist.m_lstUIButton[2].gameObject).onClick = OnSkillBtnClick;
        //供奉按钮
        UIEventListener.Get(m_attrlist.m_lstUIButton[3].gameObject).onClick = OnSelectBtnClick;
        //取消供奉
        UIEventListener.Get(m_attrlist.m_lstUIButton[4].gameObject).onClick = OnUnSelectBtnClick;
        //显示背包
        UIEventListener.Get(m_attrlist.m_lstUIButton[5].gameObject).onClick = OnShowBagBtnClick;
        //一键卸装
        UIEventListener.Get(m_attrlist.m_lstUIButton[6].gameObject).onClick = OnQuickUnEquipBtnClick;
        //取消增加上阵数量
        UIEventListener.Get(m_attrlist.m_lstUIButton[7].gameObject).onClick = OnCloseAddSelectBtnClick;
        //确定增加上阵数量
        UIEventListener.Get(m_attrlist.m_lstUIButton[8].gameObject).onClick = OnAddSelectCountBtnClick;
        //关闭背包
        UIEventListener.Get(m_attrlist.m_lstUIButton[9].gameObject).onClick = OnCloseBagPanelBtnClick;
        //显示品质选择
        UIEventListener.Get(m_attrlist.m_lstUIButton[10].gameObject).onClick = OnShowQualityBtnClick;
        //品质按钮的点击
        for (int i = 0; i < 6; i++)
            UIEventListener.Get(QualityMaskList.GetChild(i).gameObject).onClick = OnQualityBtnClick;
        //关闭品质界面
        UIEventListener.Get(m_attrlist.m_lstUIButton[11].gameObject).onClick = OnCloseQualityBtnClick;
        //显示星数
        UIEventListener.Get(m_attrlist.m_lstUIButton[12].gameObject).onClick = OnShowStarCountBtnClick;
        //星数按钮的点击
        for (int i = 0; i < 4; i++)
            UIEventListener.Get(StarMaskList.GetChild(i).gameObject).onClick = OnStarCountBtnClick;
        //关闭星数界面
        UIEventListener.Get(m_attrlist.m_lstUIButton[13].gameObject).onClick = OnCloseStarCountBtnClick;
        //获取途径
        UIEventListener.Get(m_attrlist.m_lstUIButton[14].gameObject).onClick = this.OnGetPathBtnClick;
    }

    /// <summary>
    /// 界面与逻辑绑定
    /// </summary>
    private void InitBind()
    {
        // Fetches the AttributeList that every index below refers to; m_attrlist must be set
        // before InitClick or Dispose run.
        m_attrlist = ((Transform)rootTransform).GetComponent<AttributeList>();

        ShenShouUnit = m_attrlist.m_lstGameObj[0];
        UnitList = m_attrlist.m_lstGameObj[1].GetComponent<UIGrid>();
        ScrollView = m_attrlist.m_lstGameObj[2].GetComponent<UIScrollView>();

        // The ShenShouItemCtrl components for main slots 3–7 and bag equipment slots 26–30 are
        // obtained through CheckAndAddComp here. The same calls are repeated further down to keep
        // the references.
        for (int i = 3; i < 8; i++)
            CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[i], true, null);
        for (int i = 26; i < 31; i++)
            CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[i], true, null);
        //列表模板也要加上，不然列表初始化数量不够问题
        CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[34], true, null);
        UIItemCtrl itemCtrl = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[23], true, null);
        itemCtrl.SetQualityEffect(m_attrlist.m_lstGameObj[63]);
        m_attrlist.m_lstGameObj[23].GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.BtnOnClick));

        // EquipList[i] is the slot for equipment component i + 1; InitEquipPanel matches on
        // Component - 1 == i.
        EquipList[0] = CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[3], true, null);
        EquipList[1] = CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[4], true, null);
        EquipList[2] = CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[5], true, null);
        EquipList[3] = CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[6], true, null);
        EquipList[4] = CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[7], true, null);

        Icon = m_attrlist.m_lstGameObj[8].GetComponent<GrayUISprite>();
        SelectCount = m_attrlist.m_lstGameObj[9].GetComponent<UILabel>();
        FullSelectBg = m_attrlist.m_lstGameObj[10];
        UnFullSelectBg = m_attrlist.m_lstGameObj[11];
        EquipDesc = m_attrlist.m_lstGameObj[12].GetComponent<UILabel>();
        ActiveAttrList = m_attrlist.m_lstGameObj[13].transform;
        InActiveAttrList = m_attrlist.m_lstGameObj[14].transform;
        SkillList = m_attrlist.m_lstGameObj[15].GetComponent<UIGrid>();
        SkillUnit = m_attrlist.m_lstGameObj[16];
        //供奉
        SelectBtn = m_attrlist.m_lstGameObj[17].GetComponent<UIButton>();
        //退还
        UnSelectBtn = m_attrlist.m_lstGameObj[18];
        //背包红点
        BagRedPoint = m_attrlist.m_lstGameObj[19];
        //上阵红点
        SelectRedPoint = m_attrlist.m_lstGameObj[20];
        // AddSelectCountPanel, AddSelectDesc, AddSelectItem and AddSelectBtn form the popup that
        // raises the offering limit, filled by ShowAddSelectPanel.
        AddSelectCountPanel = m_attrlist.m_lstGameObj[21];
        AddSelectDesc = m_attrlist.m_lstGameObj[22].GetComponent<UILabel>();
        AddSelectItem = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[23], true, null);
        AddSelectItem.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(AddSelectItem.BtnOnClick));
        AddSelectItem.SetQualityEffect(m_attrlist.m_lstGameObj[63]);
        AddSelectBtn = m_attrlist.m_lstGameObj[24].GetComponent<UIButton>();
        BagPanel = m_attrlist.m_lstGameObj[25];

        // BagEquipList[i] comes from object 26 + i, mirroring EquipList for the bag panel.
        for (int i = 26; i < 31; i++)
            BagEquipList[i - 26] = CheckAndAddComp<ShenShouItemCtrl>(m_attrlist.m_lstGameObj[i], true, null);
        BagIcon = m_attrlist.m_lstGameObj[31].GetComponent<GrayUISprite>();
        BagDesc = m_attrlist.m_lstGameObj[32].GetComponent<UILabel>();
        BagItemList = CheckAndAddComp<WrapScrollViewContent>(m_attrlist.m_lstGameObj[33], true, null);
        BagItemList.Init(72, null);
        // Template row that InitBagItemList clones until the bag list holds 80 slots.
        BagItemUnit = m_attrlist.m_lstGameObj[34];
        QualityScrollView = m_attrlist.m_lstGameObj[35].GetComponent<UIScrollView>();
        QualityMaskList = m_attrlist.m_lstGameObj[36].transform;
        BagQuality = m_attrlist.m_lstGameObj[37].GetComponent<UILabel>();
        SelectQualityPanel = m_attrlist.m_lstGameObj[38];
        StarMaskList = m_attrlist.m_lstGameObj[39].transform;
        StarScrollView = m_attrlist.m_lstGameObj[40].GetComponent<UIScrollView>();
        BagStarCount = m_attrlist.m_lstGameObj[41].GetComponent<UILabel>();
        SelectStartCountPanel = m_attrlist.m_lstGameObj[42];
        QuickUnEquipBtn = m_attrlist.m_lstGameObj[43].GetComponent<UIButton>();
        EquipEffectPrefab = m_attrlist.m_lstGameObj[44];
        EquipEffectParent[0] = m_attrlist.m_lstGameObj[45].transform;
        EquipEffectParent[1] = m_attrlist.m_lstGameObj[46].transform;
        EquipEffectParent[2] = m_attrlist.m_lstGameObj[47].transform;
        EquipEffectParent[3] = m_attrlist.m_lstGameObj[48].transform;
        EquipEffectParent[4] = m_attrlist.m_lstGameObj[49].transform;
        SelectEffectParent = m_attrlist.m_lstGameObj[50].transform;
        SelectEffectPrefab = m_attrlist.m_lstGameObj[51];
        ActiveEffectPrefab = m_attrlist.m_lstGameObj[52];
        BagEquipEffectPrefab = m_attrlist.m_lstGameObj[53];
        BagEquipEffectParent[0] = m_attrlist.m_lstGameObj[54].transform;
        BagEquipEffectParent[1] = m_attrlist.m_lstGameObj[55].transform;
        BagEquipEffectParent[2] = m_attrlist.m_lstGameObj[56].transform;
        BagEquipEffectParent[3] = m_attrlist.m_lstGameObj[57].transform;
        BagEquipEffectParent[4] = m_attrlist.m_lstGameObj[58].transform;
        BagSelectEffectParent = m_attrlist.m_lstGameObj[59].transform;
        BagSelectEffectPrefab = m_attrlist.m_lstGameObj[60];
        BagActiveEffectParent = m_attrlist.m_lstGameObj[61].transform;
        BagActiveEffectPrefab = m_attrlist.m_lstGameObj[62];
    }

    #endregion

    #region 事件
    /// <summary>
    /// 删除和新增神兽装备
    /// </summary>
    private void OnAddorDeleteShenShouItem()
    {
        //如果背包界面是打开的就刷新
        if (BagPanel.activeSelf)
        {
            // The bag list is rebuilt only while the bag is visible, because ShowBagPanel rebuilds
            // it whenever the bag opens.
            ResetBagItemPanel();
        }
        //刷新左边列表红点
        InitLeftList(false);
        //重新初始化主界面
        InitEquipPanel();
        // InitEquipPanel and InitAttrPanel read CurId, so this event redraws whichever unit is
        // currently shown.
        InitAttrPanel();
        UpdateRedPoint();
    }

    /// <summary>
    /// 穿戴装备
    /// </summary>
    /// <param name="lGuid"></param>
    /// <param name="isUnEquip"></param>
    private void OnEquipOrUnEquip(long lGuid, bool isUnEquip)
    {
        //如果背包界面是打开的就刷新
        if (BagPanel.activeSelf)
        {
            // Checked before the redraw below, so it describes the slots as last drawn, that is,
            // before this equip change.
            bool isFullEquip = true;
            //判断是否齐全装备
            for (int i = 0; i < this.BagEquipList.Length; i++)
            {
                if (this.BagEquipList[i].Item == null)
                {
                    isFullEquip = false;
                    break;
                }
            }

            // Passing true shows the bag slot effects at once instead of after the 0.5 second
            // delay used when the panel opens.
            ResetBagEquipPanel(true);
            ResetBagItemPanel();

            // The activate effect plays only on the change into a full set. With four slots
            // filled, equipping a fifth gives isFullEquip false and Equipment.Count 5, so it
            // plays. Swapping one item in an already full set does not.
            if (!isFullEquip)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit data = ShenShouData.GetShenShouUnitById(CurId);
                if (data != null)
                {
                    if (data.Equipment.Count >= 5)
                    {
                        ((MonoBehaviour)StartCoroutineManager.inst).StartCoroutine(ShowBagActiveEffect());
                    }
                }
            }
        }
        //刷新左边列表红点
        InitLeftList(false);
        //重新初始化主界面
        InitEquipPanel();
        InitAttrPanel();
        UpdateRedPoint();
    }

    /// <summary>
    /// Runs on StartCoroutineManager.inst. Turning the effect off before on restarts it even if it
    /// was already showing.
    /// </summary>
    private IEnumerator ShowBagActiveEffect()
    {
        yield return new WaitForSeconds(0.5f);
        BagActiveEffect.SetActive(false);
        BagActiveEffect.SetActive(true);
    }

    /// <summary>
    /// 一键卸下装备
    /// </summary>
    private void OnQuickUnEquip()
    {
        //刷新左边列表红点
        InitLeftList(false);
        //重新初始化主界面
        InitEquipPanel();
        // A quick unequip changes only equipment, but the whole main panel and red points are
        // redrawn the same way as for any other change.
        InitAttrPanel();
        UpdateRedPoint();
    }

    /// <summary>
    /// Handles the server's answer to both offer and withdraw. After the redraw, the activate
    /// effect is replayed only when CurId is now offered.
    /// </summary>
    private void OnSelectorUnSelect()
    {
        //刷新左边列表红点
        InitLeftList(false);
        //重新初始化主界面
        InitEquipPanel();
        InitAttrPanel();
        UpdateRedPoint();

        if (this.ShenShouData.IsSelect(CurId))
        {
            ActiveEffect.SetActive(false);
            ActiveEffect.SetActive(true);
        }
    }

    /// <summary>
    /// 供奉数量增加
    /// </summary>
    private void OnAddShenShouMaxSelectCount()
    {
        // Redraws only the "count/limit" label and red points; the other panels do not depend on
        // the limit.
        ResetSelectCount();
        UpdateRedPoint();

        MessageTipManager.ShowTips(7118);
    }

    /// <summary>
    /// 切换神兽
    /// </summary>
    /// <param name="go"></param>
    public void OnShenShouUnitBtnClick(GameObject go)
    {
        // Row names are the unit IDs written by InitLeftList; a row whose name is not a number is
        // ignored.
        int id = -1;
        if (!int.TryParse(go.name, out id))
        {
            return;
        }

        // Re-enables every row first, then disables the clicked one. The disabled button is how
        // the current row is marked.
        ClearAllButton();

        UIButton btn = go.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = false;
        }

        this.CurId = id;
        InitEquipPanel();
        InitAttrPanel();

        UpdateRedPoint();
    }

    /// <summary>
    /// 供奉
    /// </summary>
    /// <param name="go"></param>
    public void OnSelectBtnClick(GameObject go)
    {
        // Client-side checks before sending: already offered, no free place (tip 7105), then
        // CanSelect. Nothing is redrawn here; the ShenShou_SelectUnSelect event does that once the
        // server answers.
        if (ShenShouData.IsSelect(this.CurId))
        {
            //已经供奉，不能重复供奉
            return;
        }
        if (this.ShenShouData.ShenShouSelectList.Count >= ShenShouData.ShenShouSelectCount)
        {
            //人数已满，请扩充人数后进行供奉
            MessageTipManager.ShowTips(7105);
            return;
        }
        if (!ShenShouData.CanSelect(CurId))
        {
            return;
        }

        //供奉
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectShenShou_Ask message = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectShenShou_Ask();

		// Only the unit ID is set, so this request offers the unit; OnUnSelectBtnClick sends the
		// same message type with IsUnSelect set.
		message.Id = CurId;

		NetworkSystem.Instance.SendMessage(message);
    }

    /// <summary>
    /// Withdraws the current unit, but only if it is currently offered.
    /// </summary>
    public void OnUnSelectBtnClick(GameObject go)
    {
        if (!ShenShouData.IsSelect(this.CurId))
        {
            return;
        }

        //取消供奉
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectShenShou_Ask message = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectShenShou_Ask();

		message.Id = CurId;
		message.IsUnSelect = true;

		NetworkSystem.Instance.SendMessage(message);
    }

    /// <summary>
    /// 查看技能
    /// </summary>
    /// <param name="go"></param>
    public void OnSkillBtnClick(GameObject go)
    {
        // Skill icons are named after their skill ID in InitSkillList; this parses it back.
        int id = -1;
        if (!int.TryParse(go.name, out id))
        {
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);     

        bool right = true;
        // The button position is taken into the first UIRoot's local space. On the right half (x >
        // 0) the tip is shifted 32 left and opens leftward; otherwise it shifts 32 right. For
        // example, x = 200 becomes 168 with right = false.
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        if (pos.x > 0)
        {
            pos.x -= 32;
            right = false;
        }
        else
        {
            pos.x += 32;
        }
        pos.y += 32;
        // The tip is also raised 32 units, and the icon's parent object is passed along with the
        // position.
        PopTip.Instance.ToPopShenShouPassiveSkillTips(id, right, pos, go.transform.parent.gameObject);
    }

    /// <summary>
    /// 显示增加上阵数量
    /// </summary>
    /// <param name="go"></param>
    public void OnShowAddSelectCountBtnClick(GameObject go)
    {
        ShowAddSelectPanel();
    }

    /// <summary>
    /// 显示背包界面
    /// </summary>
    /// <param name="go"></param>
    public void OnShowBagBtnClick(GameObject go)
    {
        ShowBagPanel();
    }

    /// <summary>
    /// 快速卸下装备
    /// </summary>
    /// <param name="go"></param>
    public void OnQuickUnEquipBtnClick(GameObject go)
    {
        // An offered unit needs confirmation through dictionary text 7100 before its equipment is
        // removed; a unit that is not offered is unequipped straight away.
        if (ShenShouData.IsSelect(CurId))
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{7100}"), null,
                new MessageBoxLogic.OnOKClick(QucikUnEquip));
        }
        else
        {
            QucikUnEquip();
        }
    }

    /// <summary>
    /// The name as spelled here is the one the confirmation box callback refers to.
    /// </summary>
    private void QucikUnEquip()
    {
        //快速卸下此时的神兽装备
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = ShenShouData.GetShenShouUnitById(CurId);
        if (unit == null || unit.Equipment.Count < 0)
        {
            return;
        }
        int nCount = unit.Equipment.Count;

        // The bag holds at most 80 items, matching the 80 slots InitBagItemList creates. With 78
        // in the bag and 3 equipped, 81 > 80, so tip 7108 shows and no request is sent.
        if (ShenShouData.ShenShouBagList.Count + nCount > 80)
        {
            MessageTipManager.ShowTips(7108);
            return;
        }

        // Only the unit ID is sent; the redraw comes later through ShenShou_QuickUnEquip.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuickUnEquipShenShouItem_Ask message = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuickUnEquipShenShouItem_Ask();
        message.Id = unit.Id;
        NetworkSystem.Instance.SendMessage(message);
    }

    #endregion

    #region 方法

    /// <summary>
    /// 清除已点击标记
    /// </summary>
    private void ClearAllButton()
    {
        // Undoes the current-row marking on every row so that OnShenShouUnitBtnClick can disable
        // just the new one.
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            UIButton btn = UnitList.transform.GetChild(i).GetComponent<UIButton>();
            if (btn != null)
            {
                btn.isEnabled = true;
            }
        }
    }

    /// <summary>
    /// 初始化神兽列表
    /// </summary>
    private void InitLeftList(bool bResetPos = true)
    {
        // Reuses existing rows by position and clones ShenShouUnit when the table has more entries
        // than rows. Each row is renamed to its table key, so names stay in step with table order.
        int index = 0;
        int selectIndex = 0;
        foreach (var v in DataInstance<Tab_ShenShouBase>.Instance.GetData())
        {
            GameObject go = null;
            if (index < UnitList.transform.childCount)
            {
                go = UnitList.transform.GetChild(index).gameObject;
            }
            if (go == null)
            {
                go = GameObject.Instantiate(ShenShouUnit, UnitList.transform) as GameObject;
            }

            if (CurId == v.Key)
            {
                selectIndex = index;
            }
            go.name = v.Key.ToString();
            index++;
            // The handler is re-assigned on every pass, including for reused rows.
            UIEventListener.Get(go).onClick = OnShenShouUnitBtnClick;
            // Draws icon, name, combat power and offered mark from the current data, so event
            // handlers call this with bResetPos false just to refresh rows.
            ResetShenShouUnit(go.transform, v.Value);
        }
        if (bResetPos)
        {
            UnitList.Reposition();
            // Scrolls by 94 units per row before CurId's row. For a selected row at index 2, the
            // offset is 188, then the view is clamped to its bounds.
            UIManager.SetScrollViewOffset(ScrollView, selectIndex * 94);
            ScrollView.RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// 设置神兽单位样式
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="vData"></param>
    private void ResetShenShouUnit(Transform trans, Tab_ShenShouBase vData)
    {
        // A row is drawn as active when CanSelect is true and as offered when IsSelect is true.
        // The two are independent flags.
        if (vData == null)
        {
            return;
        }
        bool active = ShenShouData.CanSelect(vData.ID);
        bool select = ShenShouData.IsSelect(vData.ID);

        Transform child = trans.Find("Icon");
        if (child != null)
        {
            GrayUISprite sprite = child.GetComponent<GrayUISprite>();
            if (sprite != null)
            {
                UIManager.SetSprite(sprite, vData.Icon);
                if (active)
                {
                    sprite.ClearGray();
                }
                else
                {
                    sprite.SetGray();
                }
            }
        }

        // Only one of the Active and InActive sub-trees is visible, and Name and CombatPower are
        // written into whichever one that is.
        Transform parent = null;
        child = trans.Find("Active");
        if (child != null)
        {
            child.gameObject.SetActive(active);
            if (active)
            {
                parent = child;
            }
        }
        child = trans.Find("InActive");
        if (child != null)
        {
            child.gameObject.SetActive(!active);
            if (!active)
            {
                parent = child;
            }
        }
        if (parent != null)
        {
            child = parent.Find("Name");
            if (child != null)
            {
                UIManager.SetLabel(child.GetComponent<UILabel>(), vData.Name);
            }
            child = parent.Find("CombatPower");
            if (child != null)
            {
                UIManager.SetLabel(child.GetComponent<UILabel>(), ShenShouData.GetCombatValue(vData.ID).ToString());
            }
        }
        // The Select marker follows IsSelect regardless of the active state.
        child = trans.Find("Select");
        if (child != null)
        {
            child.gameObject.SetActive(select);
        }
    }

    /// <summary>
    /// 获取初始化id
    /// </summary>
    /// <returns></returns>
    private int GetInitCurId()
    {
        // Picks the start unit in three steps. First, the last table entry whose row has a red
        // point. Otherwise, the first offered entry with a positive ID. Otherwise, the first
        // entry. For keys 1, 2, 3 with red points on 1 and 3, it returns 3; with no red points and
        // 2 offered, it returns 2. An empty table gives -1.
        int first = -1;
        List<int> redPointList = new List<int>();
        int selectId = -1;
        foreach (var v in DataInstance<Tab_ShenShouBase>.Instance.GetData())
        {
            if (ShenShouData.CanShowShenShouUnitRedPoint(v.Key))
            {
                redPointList.Add(v.Key);
            }

            if (first < 0)
            {
                first = v.Key;
            }

            if (selectId < 0)
            {
                if (ShenShouData.ShenShouSelectList.Contains(v.Key))
                {
                    selectId = v.Key;
                }
            }
        }
        // Red points take priority over offered units, so the screen opens on something that has a
        // pending action.
        if (redPointList.Count > 0)
        {
            return redPointList[redPointList.Count - 1];
        }
        else
        {
            if (selectId > 0)
            {
                return selectId;
            }
            else
            {
                return first;
            }
        }
    }

    /// <summary>
    /// 初始化神兽装备面板
    /// </summary>
    private void InitEquipPanel()
    {
        //是否激活
        bool active = ShenShouData.CanSelect(CurId);
        //是否供奉
        bool select = ShenShouData.IsSelect(CurId);

        // The unit can be null for a unit the player has no record for; then every slot below is
        // drawn empty.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = ShenShouData.GetShenShouUnitById(CurId);

        // A CurId with no table row leaves the panel as it was drawn last.
        Tab_ShenShouBase tabData = DataInstance<Tab_ShenShouBase>.Instance.GetDataById(CurId);
        if (tabData == null)
        {
            return;
        }

        // For slot i, picks the first equipped item whose table Component is i + 1. For example,
        // Component 3 goes to slot index 2. Items with unknown IDs or a Component of 0 or less
        // never show in a slot.
        for (int i = 0; i < EquipList.Length; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem same_component_equip = null;
            if (unit != null)
            {
                for (int j = 0; j < unit.Equipment.Count; j++)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem v_item = unit.Equipment[j];
                    Tab_ShenShouEquipBase tabLineData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(v_item.Id);
                    if (tabLineData != null)
                    {
                        if (tabLineData.Component > 0 && tabLineData.Component - 1 == i)
                        {
                            same_component_equip = v_item;
                            break;
                        }
                    }
                }
            }
            // Slot number is passed as i + 1, and OnNullBtnClick is the callback, which opens the
            // bag.
            EquipList[i].SetItem(same_component_equip, CurId, i + 1, OnNullBtnClick);
            EquipList[i].IsShowBtn(true);
            EquipList[i].IsEquiped(true);
            // The slot effect shows exactly when the slot holds an item.
            EquipEffect[i].SetActive(same_component_equip != null);
        }
        UIManager.SetSprite(Icon, tabData.Icon);
        if (active)
        {
            Icon.ClearGray();
        }
        else
        {
            Icon.SetGray();
        }
        // The description is fixed dictionary text 7102 in text color 0; it does not depend on the
        // unit.
        UIManager.SetLabel(EquipDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{7102}")));
        ResetSelectCount();

        // Quick unequip is clickable only when the unit exists and has at least one item equipped.
        QuickUnEquipBtn.isEnabled = unit != null && unit.Equipment.Count > 0;

        SelectEffect.SetActive(select);
    }

    /// <summary>
    /// The component number is ignored; any empty-slot click just opens the bag.
    /// </summary>
    private void OnNullBtnClick(int nComponent)
    {
        ShowBagPanel();
    }

    /// <summary>
    /// 重置供奉数量
    /// </summary>
    private void ResetSelectCount()
    {
        // Shows offered count over limit, for example "2/3".
        UIManager.SetLabel(SelectCount, this.ShenShouData.ShenShouSelectList.Count + "/" + ShenShouData.ShenShouSelectCount);

        // A limit of 5 or more counts as full. The same cap of 5 stops ShowAddSelectPanel and
        // OnAddSelectCountBtnClick.
        bool bFull = ShenShouData.ShenShouSelectCount >= 5;
        FullSelectBg.SetActive(bFull);
        UnFullSelectBg.SetActive(!bFull);
    }

    /// <summary>
    /// 初始化神兽属性面板
    /// </summary>
    private void InitAttrPanel()
    {
        // In this panel "active" means offered (IsSelect), unlike the equipment panel, which uses
        // CanSelect.
        Tab_ShenShouBase tabData = DataInstance<Tab_ShenShouBase>.Instance.GetDataById(CurId);
        if (tabData == null)
        {
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = ShenShouData.GetShenShouUnitById(CurId);

        //是否激活
        bool active = ShenShouData.IsSelect(CurId);

        ActiveAttrList.gameObject.SetActive(active);
        InActiveAttrList.gameObject.SetActive(!active);

        Transform parent = active ? ActiveAttrList : InActiveAttrList;

        // Stops at the smaller of the child count and the table's attribute count. Rows are found
        // by the names "Attr1", "Attr2" and so on rather than by child index, and a negative
        // attribute ID hides its row.
        for (int i = 0; i < parent.childCount; i++)
        {
            if (i >= tabData.AttrIdList.Count)
            {
                break;
            }

            Transform child = parent.Find("Attr" + (i + 1));
            if (child == null)
            {
                continue;
            }

            int attr_id = tabData.AttrIdList[i];
            child.gameObject.SetActive(attr_id >= 0);
            if (attr_id >= 0)
            {
                // The attribute name comes from the dictionary key formed from the attribute ID.
                UIManager.SetLabel(child.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{" + attr_id + "}"));
                // The equipment bonus is appended as "+N" after the base value only when it is
                // above 0. Base 100 with bonus 25 gives "100" then "+25", each part in its own
                // color. Offered and not-offered units use different color pairs.
                int attr_value = ShenShouData.GetEquipmentAttr(unit, attr_id);
                string str = null;
                if (active)
                {
                    str = ChatTool.SetTextColor(ColorManager.UITextColor[1], tabData.AttrValueList[i].ToString());

                    if (attr_value > 0)
                    {
                        str += ChatTool.SetTextColor("[007c14]", "+" + attr_value);
                    }
                }
                else
                {
                    str = ChatTool.SetTextColor("[6b748b]", tabData.AttrValueList[i].ToString());

                    if (attr_value > 0)
                    {
                        str += ChatTool.SetTextColor("[5e8364]", "+" + attr_value);
                    }
                }
                Transform t = child.transform.Find("Value");
                if (t != null)
                {
                    UIManager.SetLabel(t.GetComponent<UILabel>(), str);
                }
            }
        }

        // Skills and the offer buttons are redrawn as part of this method, so every caller of
        // InitAttrPanel refreshes them too.
        InitSkillList();
        UpdateSelectBtn();
    }

    /// <summary>
    /// Skill icons are gray unless the unit is offered, the same condition as the attribute panel.
    /// </summary>
    private void InitSkillList()
    {
        bool active = ShenShouData.IsSelect(CurId);

        Tab_ShenShouBase tabData = DataInstance<Tab_ShenShouBase>.Instance.GetDataById(CurId);
        if (tabData == null)
        {
            return;
        }

        // index counts only the skills actually placed. Negative or unknown skill IDs are skipped
        // without leaving a gap, and children past index are hidden after the loop.
        int index = 0;
        for (int i = 0; i < tabData.SkillList.Count; i++)
        {
            int skill_id = tabData.SkillList[i];
            if (skill_id < 0)
            {
                continue;
            }
            Tab_ShenShouSkill tabLineData = DataInstance<Tab_ShenShouSkill>.Instance.GetDataById(skill_id);
            if (tabLineData == null)
            {
                continue;
            }
            GameObject go = null;
            if (index < SkillList.transform.childCount)
            {
                go = SkillList.transform.GetChild(index).gameObject;
            }
            if (go == null)
            {
                go = GameObject.Instantiate(SkillUnit, SkillList.transform) as GameObject;
            }
            index++;
            go.SetActive(true);

            // Naming the icon after the skill ID is what lets OnSkillBtnClick find which tip to
            // show.
            go.name = skill_id.ToString();
            UIEventListener.Get(go).onClick = OnSkillBtnClick;

            Transform child = go.transform.Find("Icon");
            if (child != null)
            {
                GrayUISprite sprite = child.GetComponent<GrayUISprite>();
                if (sprite != null)
                {
                    Tab_PassiveSkillBase tabSkillData = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(tabLineData.PassiveSkillId);
                    if (tabSkillData != null)
                    {
                        UIManager.SetSprite(sprite, tabSkillData.Icon);
                    }
                    if (active)
                    {
                        sprite.ClearGray();
                    }
                    else
                    {
                        sprite.SetGray();
                    }
                }
            }

            child = go.transform.Find("Level");
            if (child != null)
            {
                // Shows the level from the skill table row, for example "Lv.3".
                UIManager.SetLabel(child.GetComponent<UILabel>(), "Lv." + tabLineData.Level);
            }
        }

        // Hides leftover icons from a unit with more skills, since icons are reused between units.
        for (int i = index; i < SkillList.transform.childCount; i++)
        {
            SkillList.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Repositioning runs after the hiding, so the grid lays out only the visible icons.
        SkillList.Reposition();
    }

    /// <summary>
    /// Exactly one of the offer and withdraw buttons shows. The offer button is enabled only when
    /// CanSelect allows it.
    /// </summary>
    private void UpdateSelectBtn()
    {
        //是否供奉
        bool select = ShenShouData.IsSelect(CurId);

        SelectBtn.gameObject.SetActive(!select);
        UnSelectBtn.SetActive(select);
        if (!select)
        {
            SelectBtn.isEnabled = ShenShouData.CanSelect(CurId);
        }

        // The red point needs a unit that is not offered, an enabled offer button, and a free
        // place. For example, it shows at 2/3 but not at 3/3.
        SelectRedPoint.SetActive(!select && SelectBtn.isEnabled && ShenShouData.ShenShouSelectList.Count < this.ShenShouData.ShenShouSelectCount);
    }

    /// <summary>
    /// 增加上阵数量
    /// </summary>
    /// <param name="go"></param>
    public void OnAddSelectCountBtnClick(GameObject go)
    {
        // Raising the limit is capped at 5.
        if (this.ShenShouData.ShenShouSelectCount >= 5)
        {
            return;
        }

        // The unlock row ID is 3000 plus the current limit; a limit of 3 reads row 3003. The
        // player must hold at least ItemNum of that row's item.
        int nId = 3000 + this.ShenShouData.ShenShouSelectCount;
        Tab_PackageUnlock unlockData = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(nId);
        if (unlockData == null)
        {
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(unlockData.ItemID) < unlockData.ItemNum)
        {
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddShenShouSelectCount_Ask message = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddShenShouSelectCount_Ask();
        NetworkSystem.Instance.SendMessage(message);

        // The popup closes as soon as the request is sent, without waiting for the answer. The
        // argument is not used by the close handler.
        OnCloseAddSelectBtnClick(rootObj);
    }

    public void OnCloseAddSelectBtnClick(GameObject go)
    {
        // Plays the shared close animation; OnAddSelectPanelClose deactivates the panel when it
        // ends.
        UIAnimationUtil.CommonCloseUI(AddSelectCountPanel, OnAddSelectPanelClose);
    }

    /// <summary>
    /// 显示增加上阵数量界面
    /// </summary>
    private void ShowAddSelectPanel()
    {
        // At the cap, tip 7109 shows and the popup stays closed.
        if (this.ShenShouData.ShenShouSelectCount >= 5)
        {
            MessageTipManager.ShowTips(7109);
            return;
        }
        // The popup opens before its data is loaded, so a missing unlock row leaves it open with
        // its previous contents.
        UIAnimationUtil.AddPopUIAnimation(2, AddSelectCountPanel);

        //物品
        int nId = 3000 + this.ShenShouData.ShenShouSelectCount;
        Tab_PackageUnlock unlockData = DataInstance<Tab_PackageUnlock>.Instance.GetDataById(nId);
        if (unlockData == null)
        {
            return;
        }
        // Reuses the control's CItem when it has one. CleanUp runs before the new ItemId is set.
        CItem item = AddSelectItem.Item;
        if (item == null)
        {
            item = new CItem();
        }
        item.CleanUp();
        item.ItemId = unlockData.ItemID;
        AddSelectItem.ChangeItem(item);
        int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.ItemId);
        string str = null;
        // A short count is colored with item quality color 5; the label reads owned over needed,
        // for example "1/2".
        if (count < unlockData.ItemNum)
        {
            str = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], count.ToString());
        }
        else
        {
            str = count.ToString();
        }
        AddSelectItem.SetCountLabel(str + "/" + unlockData.ItemNum);
        Tab_CommonItem tabLineData = DataInstance<Tab_CommonItem>.Instance.GetDataById(unlockData.ItemID);
        if (tabLineData != null)
        {
            UIManager.SetLabel(AddSelectDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{7101}", tabLineData.Name, unlockData.ItemNum)));
        }
        // Enables the confirm button under the same count rule that OnAddSelectCountBtnClick
        // checks again before sending.
        AddSelectBtn.isEnabled = count >= unlockData.ItemNum;
    }

    private void OnAddSelectPanelClose()
    {
        AddSelectCountPanel.SetActive(false);
    }

    /// <summary>
    /// 选择了部位
    /// </summary>
    /// <param name="nComponent"></param>
    public void OnSelectCompoent(int nComponent)
    {
        // Callback from the bag equipment slots (set in ResetBagEquipPanel). The stored component
        // moves matching items to the top in SortBagItem and is handed to every bag slot.
        this.CurSelectComponent = nComponent;
        //刷新界面
        ResetBagItemPanel();
    }

    /// <summary>
    /// 品质选择
    /// </summary>
    /// <param name="go"></param>
    public void OnShowQualityBtnClick(GameObject go)
    {
        // Opens the quality list with its scroll view reset to the start.
        this.SelectQualityPanel.SetActive(true);
        this.QualityScrollView.ResetPosition();
    }

    /// <summary>
    /// Quality buttons are named by their value. int.TryParse sets 0 on failure, and both 0 and -1
    /// fall outside the "&gt; 0" test in ResetBagItemPanel, so they mean no quality filter.
    /// </summary>
    public void OnQualityBtnClick(GameObject go)
    {
        int nQuality = -1;
        int.TryParse(go.name, out nQuality);
        QualityMask = nQuality;

        ResetBagItemPanel();

        Transform child = go.transform.Find("Label");
        if (child != null)
        {
            // Copies the chosen button's own label text onto the filter button.
            UIManager.SetLabel(BagQuality, child.GetComponent<UILabel>().text);
        }
        this.SelectQualityPanel.SetActive(false);
    }

    public void OnCloseQualityBtnClick(GameObject go)
    {
        this.SelectQualityPanel.SetActive(false);
    }

    /// <summary>
    /// 星数选择
    /// </summary>
    /// <param name="go"></param>
    public void OnShowStarCountBtnClick(GameObject go)
    {
        // Opens the star list with its scroll view reset to the start.
        this.SelectStartCountPanel.SetActive(true);
        this.StarScrollView.ResetPosition();
    }

    /// <summary>
    /// Works like the quality buttons: a name that is 0, -1 or not a number leaves StarMask at 0 or
    /// below, which disables the star filter.
    /// </summary>
    public void OnStarCountBtnClick(GameObject go)
    {
        int nStarCount = -1;
        int.TryParse(go.name, out nStarCount);
        StarMask = nStarCount;

        ResetBagItemPanel();

        Transform child = go.transform.Find("Label");
        if (child != null)
        {
            UIManager.SetLabel(BagStarCount, child.GetComponent<UILabel>().text);
        }
        this.SelectStartCountPanel.SetActive(false);
    }

    public void OnCloseStarCountBtnClick(GameObject go)
    {
        this.SelectStartCountPanel.SetActive(false);
    }

    /// <summary>
    /// 关闭背包界面
    /// </summary>
    /// <param name="go"></param>
    public void OnCloseBagPanelBtnClick(GameObject go)
    {
        // The panel is deactivated by OnCloseBagPanel after the close animation, but the bag
        // effects are hidden at once.
        UIAnimationUtil.CommonCloseUI(this.BagPanel, OnCloseBagPanel);

        for (int i = 0; i < BagEquipEffect.Length; i++)
        {
            BagEquipEffect[i].SetActive(false);
        }
        BagSelectEffect.SetActive(false);
    }

    /// <summary>
    /// 获取途径
    /// </summary>
    /// <param name="go"></param>
    public void OnGetPathBtnClick(GameObject go)
    {
        // Opens UI 231 with WorldBossUILogic.OnItemBtnClick as its callback and 5 as the extra
        // argument.
        UIManager.ShowUI(231, WorldBossUILogic.OnItemBtnClick, 5);
    }

    #endregion

    #region 背包界面
    /// <summary>
    /// 初始化背包物品列表
    /// </summary>
    private void InitBagItemList()
    {
        // Tops the list up to at least 80 slots by cloning BagItemUnit; slots that already exist
        // are kept.
        for (int i = 0; i < 80; i++)
        {
            if (i >= BagItemList.rootTransform.childCount)
            {
                GameObject.Instantiate(this.BagItemUnit, BagItemList.rootTransform);
            }
        }
    }

    /// <summary>
    /// 显示背包界面
    /// </summary>
    private void ShowBagPanel()
    {
        // Opening the bag always clears both filters to -1 and sets their labels from the children
        // named "-1".
        UIAnimationUtil.AddPopUIAnimation(1, BagPanel);

        QualityMask = -1;
        StarMask = -1;
        UIManager.SetLabel(BagQuality, QualityMaskList.Find("-1").Find("Label").GetComponent<UILabel>().text);
        UIManager.SetLabel(BagStarCount, StarMaskList.Find("-1").Find("Label").GetComponent<UILabel>().text);
        // Called without isEvent, so the slot effects appear through the 0.5 second ShowEffect
        // coroutine.
        ResetBagEquipPanel();
        ResetBagItemPanel();
        // Both filter dropdowns start closed.
        SelectQualityPanel.SetActive(false);
        SelectStartCountPanel.SetActive(false);
        UIManager.SetLabel(BagDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{7102}")));
    }

    /// <summary>
    /// 重置神兽背包列表
    /// </summary>
    private void ResetBagItemPanel()
    {
        // Rebuilds the list from ShenShouData.ShenShouBagList with the current filters; nothing
        // happens when CurId has no table row.
        Tab_ShenShouBase tabData = DataInstance<Tab_ShenShouBase>.Instance.GetDataById(CurId);
        if (tabData == null)
        {
            return;
        }

        BagList.Clear();

        for (int i = 0; i < ShenShouData.ShenShouBagList.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = ShenShouData.ShenShouBagList[i];
            Tab_ShenShouEquipBase tabLineData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
            // Items whose Component is negative are never listed in this bag.
            if (tabLineData.Component < 0)
            {
                continue;
            }

            // The quality and star filters apply only when their mask is above 0, so -1 from
            // ShowBagPanel lists every item.
            if (QualityMask > 0 && QualityMask != tabLineData.Quality)
            {
                continue;
            }
            if (StarMask > 0 && StarMask != item.StarCount)
            {
                continue;
            }

            BagList.Add(item);
        }

        //排序
        BagList.Sort(SortBagItem);

        // Every slot child is redrawn. Slots past the filtered count get a null item, which clears
        // any old contents.
        for (int i = 0; i < BagItemList.rootTransform.childCount; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem item = null;
            if (i < BagList.Count)
            {
                item = BagList[i];
            }

            ShenShouItemCtrl ctrl = CheckAndAddComp<ShenShouItemCtrl>(BagItemList.rootTransform.GetChild(i).gameObject, true, null);
            if (ctrl != null)
            {
                // Bag items pass -1 as the component and no callback, unlike the equipment slots.
                ctrl.SetItem(item, CurId, -1, null);
                ctrl.IsShowBtn(true);
                ctrl.IsEquiped(false);
                ctrl.SetSelectComponent(CurSelectComponent);
            }
        }

        // Scrolls back to the top after each rebuild, including on filter changes.
        BagItemList.ResetPosition();
    }

    /// <summary>
    /// Items with unknown table data sort after known ones. When a component is chosen, items of
    /// that component come first. Then come higher quality, more stars, higher level, and finally
    /// the lower component number. Example: with component 2 chosen, an item of component 2 and
    /// quality 3 comes before one of component 1 and quality 5.
    /// </summary>
    private int SortBagItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vItem2)
    {
        Tab_ShenShouEquipBase v1Data = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vItem1.Id);
        if (v1Data == null)
        {
            return 1;
        }
        Tab_ShenShouEquipBase v2Data = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vItem2.Id);
        if (v2Data == null)
        {
            return -1;
        }

        // The component preference applies only when one side matches; two items that both miss it
        // fall through to the quality test.
        if (CurSelectComponent > 0)
        {
            if (v1Data.Component != v2Data.Component)
            {
                if (v1Data.Component == CurSelectComponent)
                {
                    return -1;
                }
                else if (v2Data.Component == CurSelectComponent)
                {
                    return 1;
                }
            }
        }

        if (v1Data.Quality != v2Data.Quality)
        {
            if (v1Data.Quality > v2Data.Quality)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        if (vItem1.StarCount != vItem2.StarCount)
        {
            if (vItem1.StarCount > vItem2.StarCount)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        if (vItem1.Level != vItem2.Level)
        {
            if (vItem1.Level > vItem2.Level)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        if (v1Data.Component != v2Data.Component)
        {
            if (v1Data.Component > v2Data.Component)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        // Items equal on every key keep no guaranteed order, since List.Sort is not stable.
        return 0;
    }

    /// <summary>
    /// 重置背包装备界面
    /// </summary>
    private void ResetBagEquipPanel(bool isEvent = false)
    {
        //是否激活
        bool active = ShenShouData.CanSelect(CurId);
        //是否供奉
        bool select = ShenShouData.IsSelect(CurId);

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouUnit unit = ShenShouData.GetShenShouUnitById(CurId);

        Tab_ShenShouBase tabData = DataInstance<Tab_ShenShouBase>.Instance.GetDataById(CurId);
        if (tabData == null)
        {
            return;
        }

        // Uses the same slot matching as InitEquipPanel, but wires clicks to OnSelectCompoent and
        // leaves effect toggling to ShowBagEffect.
        for (int i = 0; i < this.BagEquipList.Length; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem same_component_equip = null;
            if (unit != null)
            {
                for (int j = 0; j < unit.Equipment.Count; j++)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem v_item = unit.Equipment[j];
                    Tab_ShenShouEquipBase tabLineData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(v_item.Id);
                    if (tabLineData != null)
                    {
                        if (tabLineData.Component > 0 && tabLineData.Component - 1 == i)
                        {
                            same_component_equip = v_item;
                            break;
                        }
                    }
                }
            }
            BagEquipList[i].SetItem(same_component_equip, CurId, i + 1, OnSelectCompoent);
            BagEquipList[i].IsShowBtn(true);
            BagEquipList[i].IsEquiped(true);
        }
        UIManager.SetSprite(BagIcon, tabData.Icon);
        if (active)
        {
            BagIcon.ClearGray();
        }
        else
        {
            BagIcon.SetGray();
        }

        // The activate effect is hidden on every redraw; OnEquipOrUnEquip restarts it only on the
        // change into a full set.
        BagActiveEffect.SetActive(false);
        // When the bag is opened, slot effects wait 0.5 seconds. During event redraws they are
        // refreshed at once.
        if (!isEvent)
        {
            ((MonoBehaviour)StartCoroutineManager.inst).StartCoroutine(ShowEffect());
        }
        else
        {
            ShowBagEffect();
        }
    }

    private void OnCloseBagPanel()
    {
        BagPanel.SetActive(false);
    }

    private IEnumerator ShowEffect()
    {
        yield return new WaitForSeconds(0.5f);
        ShowBagEffect();
    }

    /// <summary>
    /// Reads BagEquipList[i].Item, so it must run after SetItem has filled the slots.
    /// </summary>
    private void ShowBagEffect()
    {
        for (int i = 0; i < BagEquipList.Length; i++)
        {
            BagEquipEffect[i].SetActive(BagEquipList[i].Item != null);
        }
        // The bag select effect follows IsSelect for CurId.
        BagSelectEffect.SetActive(ShenShouData.IsSelect(CurId));
    }

    #endregion

    /// <summary>
    /// 更新红点
    /// </summary>
    private void UpdateRedPoint()
    {
        // Walks rows from last to first. A non-offered row that can be activated without the out
        // flag costs one place from the budget (limit minus offered), so only the bottom rows in
        // that budget get a red point. With limit 3, 1 offered and four such rows, the last two
        // rows show red.
        int maxOpenCount = 0;
        bool showUnitRedPoint = false;
        for (int i = UnitList.transform.childCount - 1; i >= 0; i--)
        {
            Transform trans = UnitList.transform.GetChild(i);

            int id = -1;
            // Rows whose name is not numeric are skipped and their red point is left untouched.
            if (!int.TryParse(trans.name, out id))
            {
                continue;
            }

            bool red_point = false;

            bool red_point_select = false;
            if (!ShenShouData.IsSelect(id))
            {
                // When CanActiveShenShou sets red_point_select, the row is red whenever any place
                // is free and uses no budget. This case never sets showUnitRedPoint.
                if (ShenShouData.CanActiveShenShou(id, out red_point_select))
                {
                    if (red_point_select)
                    {
                        if (this.ShenShouData.ShenShouSelectList.Count < this.ShenShouData.ShenShouSelectCount)
                        {
                            red_point = true;
                        }
                    }
                    else
                    {
                        if (maxOpenCount + this.ShenShouData.ShenShouSelectList.Count < this.ShenShouData.ShenShouSelectCount)
                        {
                            red_point = true;
                            if (id == CurId)
                            {
                                showUnitRedPoint = true;
                            }
                            maxOpenCount++;
                        }
                    }
                }
            }
            else
            {
                // Offered rows are red when CanUpdateEquip allows an equipment change, with no
                // place limit involved.
                red_point = ShenShouData.CanUpdateEquip(id);
                if (id == CurId)
                {
                    showUnitRedPoint = red_point;
                }
            }

            Transform child = trans.Find("RedPoint");
            if (child != null)
            {
                child.gameObject.SetActive(red_point);
            }
        }

        // If CurId's row did not produce the hint above, it is recomputed directly for CurId
        // without the place budget, so the bag hint can show even when the row's red point does
        // not.
        bool hint_red_point = false;
        bool red_point_select1 = false;
        if (!showUnitRedPoint)
        {
            if (ShenShouData.IsSelect(CurId))
            {
                hint_red_point = ShenShouData.CanUpdateEquip(CurId);
            }
            else
            {
                if (ShenShouData.CanActiveShenShou(CurId, out red_point_select1))
                {
                    hint_red_point = !red_point_select1;
                }
            }
        }
        // The bag button red point is the row result for CurId or this fallback.
        BagRedPoint.SetActive(showUnitRedPoint || hint_red_point);
    }
}
