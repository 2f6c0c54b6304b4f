/*
 * Builds the pet equipment forging screen. A left accordion menu lists the forging categories from
 * Tab_ItemCompoundType whose Page matches pet equipment, with each category's target items from
 * its CompoundIDList. Picking a target fills the right panel with three equipment slots, an
 * optional gold material and a success rate. The forge button sends a CG_NewCompound_Ask, and the
 * GC_NewCompound_Ret reply resets the slots and plays an effect. Awake binds the UI and the
 * enable/disable listeners, and Init must run before the menu or slots are used. Selection,
 * scrolling and material state are kept in fields shared across the handlers.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ixlavo.hotfix;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;


/// <summary>
/// 宠物装备锻造
/// </summary>
public class PetEquipCompoundPanel : ComponentBase
{
    /// <summary>
    /// 右侧panel状态
    /// </summary>
    enum ERightPanelState
    {
        /// <summary>
        /// 空状态
        /// </summary>
        Empty,

        /// <summary>
        /// 锻造界面
        /// </summary>
        Compound,
    }

    /// <summary>
    /// 锻造成功文本
    /// </summary>
    public UILabel m_successfulLabel;

    /// <summary>
    /// 金色装备材料
    /// </summary>
    public UIItemCtrl m_leftItemCtrl_1;

    /// <summary>
    /// 目标装备
    /// </summary>
    public ShenShouItemCtrl m_tgtItemCtrl;

    /// <summary>
    /// 左锁按钮
    /// </summary>
    public GameObject m_leftLock_1;

    /// <summary>
    /// 金币icon
    /// </summary>
    public UISprite m_moneyIcon;

    /// <summary>
    /// 金币数量
    /// </summary>
    public UILabel m_moneyConsumeLabel;

    /// <summary>
    /// 预置左侧主列表
    /// </summary>
    public GameObject m_prfbMainTableItem;

    /// <summary>
    /// 预置左侧子列表
    /// </summary>
    public GameObject m_prfbSubTableItem;

    /// <summary>
    /// 特效容器
    /// </summary>
    public GameObject m_effectContainer;

    /// <summary>
    /// 概率和金币消耗的容器
    /// </summary>
    public GameObject m_bottomInfoContainer;

    /// <summary>
    /// 锻造panel;
    /// </summary>
    public GameObject m_compoundPanel;

    /// <summary>
    /// 空panel
    /// </summary>
    public GameObject m_emptyPanel;

    /// <summary>
    /// 宠物装备选择列表界面
    /// </summary>
    public GameObject m_selectEquipListPanel;

    /// <summary>
    /// 宠物装备信息
    /// </summary>
    public PetEquipItemInfo m_equipItemInfo_1;

    /// <summary>
    /// 宠物装备信息
    /// </summary>
    public PetEquipItemInfo m_equipItemInfo_2;

    /// <summary>
    /// 宠物装备信息
    /// </summary>
    public PetEquipItemInfo m_equipItemInfo_3;

    /// <summary>
    /// 激活
    /// </summary>
    private bool m_bIsInited;

    /// <summary>
    /// 当前主列表
    /// </summary>
    private PetEquipTypeItem m_curMainTableItem = null;

    /// <summary>
    /// 当前二级列表
    /// </summary>
    private PetEquipSubTableItem m_curSubTableItem = null;

    /// <summary>
    /// 左列表
    /// </summary>
    public UIScrollView m_newScrollView;

    /// <summary>
    /// 主分类列表
    /// </summary>
    public UIGrid m_mainGrid;

    /// <summary>
    /// 子列表
    /// </summary>
    public UIGrid m_subGrid;

    /// <summary>
    /// y轴偏移量
    /// </summary>
    private int m_yOffset;

    /// <summary>
    /// 物品锻造大类
    /// </summary>
    private List<Tab_ItemCompoundType> m_itemCompoundTypeList;

    /// <summary>
    /// 背包
    /// </summary>
    private CItemContainer m_backPack;

    /// <summary>
    /// 材料不足标记
    /// </summary>
    private bool m_bIsMaterialShortage = false;

    /// <summary>
    /// 锻造成功特效
    /// </summary>
    private string COMPOUND_SUCCESS_EFFECT_NAME_1;

    /// <summary>
    /// 锻造成功
    /// </summary>
    private string COMPOUND_SUCCESS_EFFECT_NAME_2;

    /// <summary>
    /// 锻造失败
    /// </summary>
    private string COMPOUND_FAIL_EFFECT_NAME_1;

    /// <summary>
    /// 镶嵌信息
    /// </summary>
    private InlayData m_inlayData = null;

    /// <summary>
    /// 凹槽开启
    /// </summary>
    private int TopOpenJie;

    /// <summary>
    /// 装备品阶
    /// </summary>
    private int m_equipPoint = 0;

    /// <summary>
    /// 目标物品ID
    /// </summary>
    private int m_targetItemId = 0;

    /// <summary>
    /// cc装备
    /// </summary>
    private Tab_ShenShouEquipBase m_targetCommonItem = null;

    /// <summary>
    /// 是否是金色装备
    /// </summary>
    private bool m_bIsGoldEquip = false;

    /// <summary>
    /// 主角属性
    /// </summary>
    private BaseAttr m_mainPlayerAttr = null;

    /// <summary>
    /// 金装开启等级
    /// </summary>
    private int OPEN_GOLD_EQUIP_LEVEL;

    /// <summary>
    /// 锻造概率
    /// </summary>
    private int m_rate = 0;

    private ScrollviewItemFit m_autoSelect;

    /// <summary>
    /// 功能模块开启等级
    /// </summary>
    private int FUN_OPEN_LEVEL;

    /// <summary>
    /// 神兽数据包
    /// </summary>
    private ShenShouData ShenShouData
    {
        get
        {
            // Reads the pool on every access, so it always reflects the current player data.
            return GameManager.gameManager.PlayerDataPool.ShenShouData;
        }
    }

    /// <summary>
    /// Awake
    /// </summary>
    public override void Awake()
    {
        // Cleared here and set once by Init after the level check passes, so the one-time setup in
        // Init runs on the first qualifying call only.
        this.m_bIsInited = false;
        m_curMainTableItem = null;
        // Vertical gap between a main menu item and the sub grid placed under it in
        // MainTableItemOnClick.
        m_yOffset = -31;
        COMPOUND_SUCCESS_EFFECT_NAME_1 = "BG_UI_zhuangbeihecheng_01";
        COMPOUND_SUCCESS_EFFECT_NAME_2 = "BG_UI_zhuangbeihecheng_02";
        COMPOUND_FAIL_EFFECT_NAME_1 = "BG_UI_zhuangbeihechengshibai_01";
        // Default only; Init replaces it with the OpenJie client config value when that row
        // exists.
        TopOpenJie = 16;
        OPEN_GOLD_EQUIP_LEVEL = 350;
        // Both level thresholds start at 350; FUN_OPEN_LEVEL also drives Init's gate and the base
        // of GetUnLockLevel.
        FUN_OPEN_LEVEL = 350;
        SetAttributes();
        // Called directly with this panel's own name so that the compound-result and bag listeners
        // are attached even if the panel is already active before the global enable event fires.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Event_OnEnable, HandleOnEnable);
        // These global listeners stay attached until Dispose and filter events by object name in
        // the handlers.
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Event_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// 绑定属性
    /// </summary>
    private void SetAttributes()
    {
        // The indices below must match the order of objects in the prefab's AttributeList; a
        // reordered list binds the wrong widgets or fails on GetComponent.
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        m_successfulLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_leftItemCtrl_1 = this.CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[1]);
        // The material slot and the target slot route their button clicks to their own controllers
        // rather than to this panel.
        m_leftItemCtrl_1.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_leftItemCtrl_1.BtnOnClick));
        m_tgtItemCtrl = this.CheckAndAddComp<ShenShouItemCtrl>(attrList.m_lstGameObj[2]);
        m_tgtItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_tgtItemCtrl.PreviewBtnOnClick));
        m_leftLock_1 = attrList.m_lstGameObj[3];
        m_moneyIcon = attrList.m_lstGameObj[4].GetComponent<UISprite>();
        m_moneyConsumeLabel = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        m_prfbMainTableItem = attrList.m_lstGameObj[6];
        m_prfbSubTableItem = attrList.m_lstGameObj[7];
        m_effectContainer = attrList.m_lstGameObj[8];
        m_bottomInfoContainer = attrList.m_lstGameObj[9];
        m_compoundPanel = attrList.m_lstGameObj[10];
        m_emptyPanel = attrList.m_lstGameObj[11];
        m_selectEquipListPanel = attrList.m_lstGameObj[12];
        m_equipItemInfo_1 = this.CheckAndAddComp<PetEquipItemInfo>(attrList.m_lstGameObj[13]);
        m_equipItemInfo_2 = this.CheckAndAddComp<PetEquipItemInfo>(attrList.m_lstGameObj[14]);
        m_equipItemInfo_3 = this.CheckAndAddComp<PetEquipItemInfo>(attrList.m_lstGameObj[15]);
        m_newScrollView = attrList.m_lstGameObj[16].GetComponent<UIScrollView>();
        m_mainGrid = attrList.m_lstGameObj[17].GetComponent<UIGrid>();
        m_subGrid = attrList.m_lstGameObj[18].GetComponent<UIGrid>();
        // Entries 19 to 21 are the forge, one-key fill and help buttons.
        attrList.m_lstGameObj[19].GetComponent<UIButton>().onClick.Add(new EventDelegate(CompoundBtnOnClick));
        attrList.m_lstGameObj[20].GetComponent<UIButton>().onClick.Add(new EventDelegate(OneKeyBtnOnClick));
        attrList.m_lstGameObj[21].GetComponent<UIButton>().onClick.Add(new EventDelegate(IntroBtnOnClick));
        // Entry 22 is one quality-effect object handed to both the material and the target
        // controllers.
        m_leftItemCtrl_1.SetQualityEffect(attrList.m_lstGameObj[22]);
        m_tgtItemCtrl.SetQualityEffect(attrList.m_lstGameObj[22]);
        // The menu item and sub item templates get their wrappers here, before InitScrollView and
        // FillSubGrid clone them.
        this.CheckAndAddComp<PetEquipTypeItem>(m_prfbMainTableItem);
        this.CheckAndAddComp<PetEquipSubTableItem>(m_prfbSubTableItem);
        this.CheckAndAddComp<PetSelectEquipListPanel>(m_selectEquipListPanel);
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void BindEvents()
    {
        // Each slot is given this panel as its parent before any slot can be clicked.
        m_equipItemInfo_1.m_parentPanel =
            m_equipItemInfo_2.m_parentPanel =
            m_equipItemInfo_3.m_parentPanel = this;

        // All three slots share one handler, which tells them apart by the clicked GameObject.
        UIEventListener.Get(m_equipItemInfo_1.rootObj).onClick = EquipItemInfoOnClick;
        UIEventListener.Get(m_equipItemInfo_2.rootObj).onClick = EquipItemInfoOnClick;
        UIEventListener.Get(m_equipItemInfo_3.rootObj).onClick = EquipItemInfoOnClick;
    }

    /// <summary>
    /// 宠物装备点击
    /// </summary>
    /// <param name="vGo"></param>
    private void EquipItemInfoOnClick(GameObject vGo)
    {
        // Both guards return silently, so a stray click plays no sound.
        if (vGo == null)
        {
            return;
        }
        PetEquipItemInfo petEquipItemInfo = this.CheckAndAddComp<PetEquipItemInfo>(vGo);
        if (petEquipItemInfo == null)
        {
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundName.UI_Tab);

        // Locked slots ignore clicks; any other state opens the selection list for that specific
        // slot.
        if (petEquipItemInfo.GetState() != PetEquipItemInfo.EState.Lock)
        {
            UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.AnimationType.btn_tanchu, this.m_selectEquipListPanel.gameObject);
            PetSelectEquipListPanel vPetSelectEquipListPanel = this.CheckAndAddComp<PetSelectEquipListPanel>(this.m_selectEquipListPanel);
            vPetSelectEquipListPanel.Init(this, petEquipItemInfo);
        }
    }

    /// <summary>
    /// 判断 这个装备是否存在与槽位中
    /// </summary>
    /// <param name="vCItem"></param>
    /// <returns></returns>
    public bool IsThisEquipInSlot(GC_SearchFriend_Ret.SMDShenShouItem vCItem)
    {
        // Compares the candidate with each slot's item using ==, returning on the first match; the
        // selection list can use this to tell whether an item is already placed.
        if (m_equipItemInfo_1.m_CItem == vCItem)
        {
            return true;
        }
        if (m_equipItemInfo_2.m_CItem == vCItem)
        {
            return true;
        }
        if (m_equipItemInfo_3.m_CItem == vCItem)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 切换右panel状态
    /// </summary>
    /// <param name="eState"></param>
    private void SetRightPanelState(ERightPanelState eState)
    {
        // The empty placeholder and the forging panel are never shown together; any other value
        // leaves both as they are.
        switch (eState)
        {
            case ERightPanelState.Empty:
                this.m_emptyPanel.SetActive(true);
                this.m_compoundPanel.SetActive(false);
                break;
            case ERightPanelState.Compound:
                this.m_emptyPanel.SetActive(false);
                this.m_compoundPanel.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获取ItemId
    /// </summary>
    /// <param name="nEquipPoint">装备品阶</param>
    /// <param name="vEquipCompoundType">锻造配方</param>
    /// <param name="nPinJie">装备品阶</param>
    private int MakeItemId(int nEquipPoint, Tab_EquipCompoundType vEquipCompoundType, int nPinJie)
    {
        // Joins the fields as decimal text and parses the result. With MenPai 2, StarNum 3,
        // nEquipPoint 5, nPinJie 9 and Quality 4 the text is 11 2 3 05 09 4, giving 112305094.
        // int.Parse throws if the joined digits exceed the int range.
        return int.Parse(
                string.Format("{0:D1}{1:D1}{2:D1}{3:D2}{4:D2}{5:D1}",
                11, vEquipCompoundType.MenPai, vEquipCompoundType.StarNum, nEquipPoint, nPinJie, vEquipCompoundType.Quality));
    }

    /// <summary>
    /// 正确的获取玩家等级
    /// </summary>
    /// <returns></returns>
    private int GetPlayerLevel()
    {
        // Init must set m_mainPlayerAttr before this is called.
        return m_mainPlayerAttr.Level;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Refreshed on every Init so that the level check uses the current player attributes.
        m_mainPlayerAttr = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr;
        // Below the open level all three right-side panels are hidden and a tip is shown. The
        // method returns before the one-time setup, so that setup waits for a later call at a
        // sufficient level.
        if (GetPlayerLevel() < FUN_OPEN_LEVEL)
        {
            m_compoundPanel.SetActive(false);
            m_emptyPanel.SetActive(false);
            m_selectEquipListPanel.gameObject.SetActive(false);
            #region 玩家等级不足系统开放 提醒
            MessageTipManager.ShowTips((int)TipsGlobalConfigOfStrId.RequireLevelToOpen);
            #endregion
            return;
        }

        // Guards the setup so that events are not bound twice and the menu is not filled a second
        // time when Init is called again.
        if (this.m_bIsInited == false)
        {
            this.m_bIsInited = true;
            Tab_ClientConfig mClientConfig = DataInstance<Tab_ClientConfig>.Instance.GetDataById((int)EClientConfig.OpenJie);
            if (mClientConfig != null)
            {
                TopOpenJie = mClientConfig.Param;
            }
            // Slot click handlers must be bound before the slots can be used.
            BindEvents();
            SetRightPanelState(ERightPanelState.Empty);
            this.m_bIsMaterialShortage = false;
            this.m_bottomInfoContainer.SetActive(false);
            this.m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;
            this.m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;
            // Runs last because the menu needs the bag and inlay references set just above.
            InitScrollView();
        }
    }

    /// <summary>
    /// 判断是否匹配
    /// </summary>
    /// <param name="vItemCompoundBase"></param>
    /// <param name="nItemId"></param>
    /// <returns></returns>
    private bool IsMaterialMatch(Tab_ItemCompoundBase vItemCompoundBase, int nItemId)
    {
        // Linear scan of the recipe's required IDs; returns false when the list is empty.
        for (int index = 0; index < vItemCompoundBase.RequireIDList.Count; index++)
        {
            if (vItemCompoundBase.RequireIDList[index] == nItemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取 左侧tab 数据
    /// </summary>
    /// <returns></returns>
    private List<Tab_ItemCompoundType> GetLeftTabBtnList()
    {
        // Filters the whole table in dictionary enumeration order; that order becomes the order of
        // the menu rows.
        Dictionary<int, Tab_ItemCompoundType> vCommonItemDataList = DataInstance<Tab_ItemCompoundType>.Instance.GetData();
        List<Tab_ItemCompoundType> list = new List<Tab_ItemCompoundType>();
        foreach (var kvp in vCommonItemDataList)
        {
            if (kvp.Value.Page == (int)EChange.ShenShouEquip)    // 排除 不是宠物装备锻造
            {
                list.Add(kvp.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取锻造装备的子类数量
    /// </summary>
    /// <param name="vType"></param>
    /// <returns></returns>
    private int GetSubItemCount(Tab_EquipCompoundType vType)
    {
        // Returns 3 whatever type is passed.
        return 3;
    }

    // 初始化 scrollview
    private void InitScrollView()
    {
        // Clears both selections so that the first click on a main item takes the new-selection
        // branch.
        m_curMainTableItem = null;
        m_curSubTableItem = null;

        m_itemCompoundTypeList = GetLeftTabBtnList();

        int nCount = m_itemCompoundTypeList.Count;
        // Any user drag clears m_isAutoScrolled, so collapsing does not undo a scroll the user has
        // already changed.
        m_newScrollView.onDragStarted += this.onDragStart;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < nCount; i++)
        {
            var itemCompoundType = m_itemCompoundTypeList[i];

            GameObject gameObject = NGUITools.AddChild(m_mainGrid.gameObject, m_prfbMainTableItem);
            gameObject.SetActive(true);
            // Each item is named after its index, and Index is later used to compute positions in
            // GetCurMainTypeInPanelIndex and ShiftMainDiamondTypeItemPosit.
            gameObject.name = i.ToString();
            PetEquipTypeItem _item = this.CheckAndAddComp<PetEquipTypeItem>(gameObject);
            _item.Index = i;
            _item.Selected = false;
            // IsSingle is set to false just above, so every item here has a sub list and keeps its
            // arrow.
            _item.IsSingle = false;
            if (_item.IsSingle)
            {
                _item.m_arrow.SetActive(false);
            }
            _item.m_itemCompoundType = itemCompoundType;
            _item.SetName(itemCompoundType.Name);
            // Only the click is wired here; the sub list is built on demand when the item is
            // selected.
            UIEventListener.Get(gameObject).onClick = this.MainTableItemOnClick;
        }
    }

    /// <summary>
    /// Item 点击事件 有子列表的
    /// </summary>
    /// <param name="vGo"></param>
    private void MainTableItemOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundName.UI_Tab);
        // Clicking the open item again collapses it. The sub grid is hidden, the main grid is
        // repositioned, and any automatic scroll from CheckExpand is reversed by the same
        // distance.
        if (m_curMainTableItem != null && m_curMainTableItem.Selected && m_curMainTableItem.rootObj == vGo && (m_curMainTableItem.IsSingle == false))  // 二次点击 合并
        {
            m_curMainTableItem.Selected = false;
            m_subGrid.gameObject.SetActive(false);
            m_mainGrid.Reposition();
            if (m_isAutoScrolled)
            {
                m_isAutoScrolled = false;
                SpringPanel.Begin(m_newScrollView.gameObject, m_newScrollView.transform.localPosition + new Vector3(0, -m_subGrid.cellHeight * (m_subGrid.transform.childCount - 1)), 5f);
            }
        }
        else if (m_curMainTableItem != null && m_curMainTableItem.rootObj == vGo && (m_curMainTableItem.IsSingle == false))    // 不处理单个菜单
        {
            // Clicking the same item while it is collapsed reopens the existing sub grid without
            // rebuilding it or reselecting a target.
            m_curMainTableItem.Selected = true;
            m_subGrid.gameObject.SetActive(true);
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);
            CheckExpand();
        }
        else
        {
            // Switching to a different item first deselects the old one and hides the shared sub
            // grid.
            if (m_curMainTableItem != null)
            {
                m_curMainTableItem.Selected = false;
                if (m_curMainTableItem.IsSingle == false)
                {
                    m_subGrid.gameObject.SetActive(false);
                }
            }

            // The sub grid is shared by all main items, so it is moved under the newly selected
            // item at m_yOffset (-31) before it is refilled.
            m_curMainTableItem = this.CheckAndAddComp<PetEquipTypeItem>(vGo);
            m_curMainTableItem.Selected = true;
            m_mainGrid.Reposition();

            if (m_curMainTableItem.IsSingle == false)
            {
                m_subGrid.gameObject.SetActive(true);
                m_subGrid.transform.localPosition = m_curMainTableItem.rootTransform.localPosition + new Vector3(0, m_yOffset);
                // Refilling with bIsMainBtnOnClick true also selects the first target and opens
                // the forging panel.
                List<int> lstItemId = GetMenuItemIdList(m_curMainTableItem);
                FillSubGrid(lstItemId, true);
                CheckExpand();
            }
        }
    }

    /// <summary>
    /// 检测是否需要有自动滚动向下的功能
    /// </summary>
    private void CheckExpand()
    {
        // Auto-scrolls when the selected item sits at visible row 4 or lower, lifting the view by
        // cellHeight × (sub item count − 1) so that the expanded list stays in sight.
        if (GetCurMainTypeInPanelIndex() >= 4)
        {
            m_isAutoScrolled = true;
            SpringPanel.Begin(m_newScrollView.gameObject, m_newScrollView.transform.localPosition + new Vector3(0, m_subGrid.cellHeight * (m_subGrid.transform.childCount - 1)), 5f);
        }
    }

    /// <summary>
    /// 获取panel大类的index
    /// </summary>
    /// <returns></returns>
    private int GetCurMainTypeInPanelIndex()
    {
        // Converts the item's position and the scroll offset into a visible row number. With Index
        // 5, cellHeight 60 and clipOffset.y −120 the result is (360 − 120) / 60 − 1 = 3; Index 6
        // gives 4, which triggers the auto-scroll.
        float offset = Mathf.Abs(m_newScrollView.panel.clipOffset.y);
        return (int)(((m_curMainTableItem.Index + 1) * m_mainGrid.cellHeight - offset) / m_mainGrid.cellHeight) - 1;
    }

    /// <summary>
    /// 调整位置
    /// </summary>
    /// <param name="vTypeItem"></param>
    private void ShiftMainDiamondTypeItemPosit(PetEquipTypeItem vTypeItem, bool bExpand)
    {
        // Both grids are repositioned first, so the shift below starts from the default layout and
        // does not add up over repeated calls.
        m_subGrid.Reposition();
        m_mainGrid.Reposition();

        if (bExpand)
        {
            // Pushes every main item after the selected one down by sub item count × cellHeight +
            // 1. With 3 sub items of height 50, each item moves down 151 units to make room for
            // the sub grid.
            for (int idx = m_curMainTableItem.Index + 1; idx < m_mainGrid.transform.childCount; idx++)
            {
                m_mainGrid.transform.GetChild(idx).localPosition += new Vector3(0, -1 * m_subGrid.transform.childCount * m_subGrid.cellHeight - 1);
            }
        }
    }

    /// <summary>
    /// 获取菜单装备子类型id
    /// </summary>
    /// <param name="vTypeItem"></param>
    /// <returns></returns>
    private List<int> GetMenuItemIdList(PetEquipTypeItem vTypeItem)
    {
        // Reads the currently selected main item rather than the argument, and returns an empty
        // list when nothing is selected.
        List<int> lstItemId = new List<int>();

        if (m_curMainTableItem == null)
        {
            return lstItemId;
        }

        for (int i = 0; i < m_curMainTableItem.m_itemCompoundType.CompoundIDList.Count; i++)
        {
            int nItemId = m_curMainTableItem.m_itemCompoundType.CompoundIDList[i];
            // −1 ends the list. For example [10, 11, −1, 12] yields [10, 11].
            if (nItemId == -1)
            {
                break;
            }
            lstItemId.Add(nItemId);
        }
        return lstItemId;
    }

    /// <summary>
    /// 填充 子列表
    /// </summary>
    /// <param name="lstItemId">子菜单ID</param>
    private void FillSubGrid(List<int> lstItemId, bool bIsMainBtnOnClick)
    {
        // Old sub items are removed before the new ones are cloned from the template.
        NGUITools.DestroyChildren(m_subGrid.transform);
        for (int i = 0; i < lstItemId.Count; i++)
        {
            GameObject vGo = NGUITools.AddChild(m_subGrid.gameObject, m_prfbSubTableItem);
            InitSubGridItem(vGo, lstItemId, i, false);
        }
        m_subGrid.Reposition();

        // Selecting the first child drives SubTableItemOnClick, which loads the target and
        // switches the right panel to forging.
        if (bIsMainBtnOnClick && m_subGrid.transform.childCount > 0)    // 刷新subitem
        {
            SubTableItemOnClick(m_subGrid.transform.GetChild(0).gameObject);
        }
        // Runs after the sub grid is filled, so the shift uses the new child count.
        if (m_curMainTableItem.Selected)
        {
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);
        }
    }

    /// <summary>
    /// 获取不同品阶装备解锁等级
    /// </summary>
    /// <param name="nPinJie">装备品阶</param>
    /// <returns></returns>
    private int GetUnLockLevel(int nPinJie)
    {
        // Adds 50 levels per tier above 8. Tier 9 unlocks at 350 + 50 = 400, tier 8 at 350, and
        // tier 10 at 450.
        return FUN_OPEN_LEVEL + (nPinJie - 9 + 1) * 50;
    }

    /// <summary>
    /// 获取玩家等级字符（是否加等级前缀）
    /// </summary>
    /// <param name="nLevel"></param>
    /// <param name="bIsNeedPrefix"></param>
    /// <returns></returns>
    private string GetTipsParam(int nLevel, bool bIsNeedPrefix)
    {
        // Formats the level through the shared Utils helper.
        return Utils.GetLvlString(nLevel, bIsNeedPrefix);
    }

    /// <summary>
    /// 填充 子菜单
    /// </summary>
    private void InitSubGridItem(GameObject vGo, List<int> lstItemId, int nIndex, bool bAbountToUnlock)
    {
        if (vGo == null)
        {
            return;
        }

        vGo.SetActive(true);

        // Each item starts deselected; selection happens only through SubTableItemOnClick.
        UIEventListener.Get(vGo).onClick = SubTableItemOnClick;
        PetEquipSubTableItem subItem = this.CheckAndAddComp<PetEquipSubTableItem>(vGo);
        subItem.Selected = false;
        subItem.Index = nIndex;
        // ItemId is kept on the item so that the click handler can resolve the target
        // configuration again.
        subItem.ItemId = lstItemId[nIndex];
        // When the config row is missing the item keeps the template's label.
        Tab_ShenShouEquipBase vCfg = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(lstItemId[nIndex]);
        if (vCfg != null)
        {
            subItem.SetName(vCfg.Name);
        }
    }

    private void SetSubSelctedItem(GameObject vGo)
    {
        // Only marks the new item; deselecting the previous one is done by the caller.
        m_curSubTableItem = this.CheckAndAddComp<PetEquipSubTableItem>(vGo);
        m_curSubTableItem.Selected = true;
    }

    /// <summary>
    /// 清理之前装备图标信息
    /// </summary>
    /// <param name="bIsGold"></param>
    private void ClearRightEquipInfo(bool bIsGold)
    {
        // Empties all three slots whether or not the target is gold.
        this.m_equipItemInfo_1.SetSate(PetEquipItemInfo.EState.Empty, null);
        this.m_equipItemInfo_2.SetSate(PetEquipItemInfo.EState.Empty, null);
        this.m_equipItemInfo_3.SetSate(PetEquipItemInfo.EState.Empty, null);
    }

    /// <summary>
    /// 获取当前放入了几个装备
    /// </summary>
    /// <returns></returns>
    private int GetPutInEquipCount()
    {
        // Counts the slots whose m_CItem is set; the result ranges from 0 to 3.
        int nCount = 0;
        if (m_equipItemInfo_1.m_CItem != null)
        {
            nCount++;
        }
        if (m_equipItemInfo_2.m_CItem != null)
        {
            nCount++;
        }
        if (m_equipItemInfo_3.m_CItem != null)
        {
            nCount++;
        }
        return nCount;
    }

    /// <summary>
    /// 更新当前能消耗的材料
    /// </summary>
    public void UpdateRate()
    {
        // The rate and cost area stays hidden from Init until the first target is shown.
        if (this.m_bottomInfoContainer.activeSelf == false)
        {
            this.m_bottomInfoContainer.SetActive(true);
        }
        StringBuilder sb = new StringBuilder();
        int nMainPutInCount = GetPutInEquipCount();
        sb.Append(StrDictionary.GetClientDictionaryString("#{1667063}"));
        // The rate is all or nothing: 100 when all three slots are filled, 0 otherwise. Continue
        // asks for confirmation when the rate is below 100.
        m_rate = 0;
        if (nMainPutInCount >= 3)
        {
            m_rate = 100;
        }
        else
        {
            m_rate = 0;
        }
        sb.Append(m_rate);
        sb.Append("%");
        m_successfulLabel.text = sb.ToString();
    }

    /// <summary>
    /// 刷新时更新锻造材料
    /// </summary>
    private void UpdateMaterial()
    {
        // Also runs on every bag count change, so both guards matter: there must be a target, and
        // the material slot must be visible, which SetRightInfo shows only for gold targets.
        if (m_targetCommonItem == null)
        {
            return;
        }
        if (this.m_leftItemCtrl_1.rootObj.activeSelf == false)
        {
            return;
        }

        // The recipe is looked up by the target equipment ID.
        Tab_ItemCompoundBase vCompoundBase = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(m_targetCommonItem.ID);
        if (vCompoundBase == null)
        {
            return;
        }

        CItem vItem1 = null;
        vItem1 = new CItem();
        // Only the first required ID and count are used for the material slot.
        vItem1.ItemId = vCompoundBase.RequireIDList[0];
        int nBagCount1 = m_backPack.GetItemCountByDataId(vItem1.ItemId);
        int nNeedCount1 = vCompoundBase.RequireNumList[0];
        // Shortage means fewer in the bag than needed; with 2 in the bag and 3 needed it is true,
        // and CompoundBtnOnClick then refuses.
        bool bIsMaterialShortage = nBagCount1 < nNeedCount1;
        // Shows the item as bound when bound copies will have to be used, which is when
        // CheckUseUnBindMaterial returns false.
        vItem1.BindFlag = !CheckUseUnBindMaterial(vItem1.ItemId, nNeedCount1);

        m_leftItemCtrl_1.ChangeItem(vItem1);
        m_leftItemCtrl_1.SetShowGetWay(true);
        // Shows the bag count against the needed count through the shared two-colour label helper.
        UIManager.SetItemNumLabelByTowColor(this.m_leftItemCtrl_1.m_ItemCount, nBagCount1, nNeedCount1);

        this.m_bIsMaterialShortage = bIsMaterialShortage;
    }

    /// <summary>
    /// 更新主装备
    /// </summary>
    /// <param name="vCommonItem"></param>
    private void SetRightInfo(Tab_ShenShouEquipBase vCommonItem)
    {
        if (vCommonItem == null)
        {
            return;
        }

        // Gold targets unlock the extra material slot and load its cost. Other targets lock it and
        // clear the shortage flag so that the forge button does not block on a material they do
        // not use.
        m_bIsGoldEquip = (vCommonItem.Quality == (int)EItemQualityType.GOLD);
        if (m_bIsGoldEquip)
        {
            if (m_leftLock_1.activeSelf)
            {
                m_leftLock_1.SetActive(false);
            }

            if (m_leftItemCtrl_1.rootObj.activeSelf == false)
            {
                m_leftItemCtrl_1.rootObj.SetActive(true);
            }

            // Runs after the slot is activated, because UpdateMaterial returns early while the
            // slot is inactive.
            UpdateMaterial();
        }
        else
        {
            this.m_bIsMaterialShortage = false;
            if (m_leftLock_1.activeSelf == false)
            {
                m_leftLock_1.SetActive(true);
            }

            if (m_leftItemCtrl_1.rootObj.activeSelf == true)
            {
                this.m_leftItemCtrl_1.rootObj.SetActive(false);
            }
        }
        // Switching targets always clears the three slots; UpdateRate then shows 0% until they are
        // filled again.
        ClearRightEquipInfo(m_bIsGoldEquip);
        UpdateRate();
        SyncAllBreathing();

        // Uses the field rather than the parameter; every shown caller passes m_targetCommonItem.
        m_tgtItemCtrl.SetItem(m_targetCommonItem.ID);
    }

    /// <summary>
    /// 检查消耗材料并包含未绑定
    /// </summary>
    /// <param name="nItemId"></param>
    /// <param name="nNeedCount"></param>
    /// <returns></returns>
    private bool CheckUseUnBindMaterial(int nItemId, int nNeedCount)
    {
        // Returns true when unbound copies alone cover the need, or when the bag holds no bound
        // copies. With 5 needed, 3 unbound and 2 bound it returns false, so the material is shown
        // as bound.
        if (m_backPack.GetUnBindItemCountByDataId(nItemId) >= nNeedCount)
        {
            return true;
        }

        if (m_backPack.GetBindItemCountByDataId(nItemId) > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 子菜单点击事件
    /// </summary>
    private void SubTableItemOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }

        PetEquipSubTableItem subItem = this.CheckAndAddComp<PetEquipSubTableItem>(vGo);
        if (subItem == null)
        {
            return;
        }

        // A repeated click on the selected item does nothing and plays no sound.
        if (m_curSubTableItem != null && m_curSubTableItem.Selected && (m_curSubTableItem.rootObj == vGo))
        {   // 不响应二次点击
            return;
        }

        // The previous item is deselected here because SetSubSelctedItem only marks the new one.
        if (m_curSubTableItem != null && m_curSubTableItem.Selected)
        {   // 取消上次选择
            m_curSubTableItem.Selected = false;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundName.UI_Tab);

        SetSubSelctedItem(vGo);
        // m_targetCommonItem becomes null when the ID has no config row; SetRightInfo then does
        // nothing and the forge button reports that nothing is selected.
        m_targetItemId = subItem.ItemId;
        m_targetCommonItem = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(subItem.ItemId);
        // The right panel switches to forging even if no target config was found.
        SetRightInfo(this.m_targetCommonItem);
        SetRightPanelState(ERightPanelState.Compound);
    }

    /// <summary>
    /// 锻造按钮点击
    /// </summary>
    public void CompoundBtnOnClick()
    {
        // The checks run in order: a target must be chosen, the gold material must be sufficient,
        // and all three slots must be filled.
        if (this.m_targetCommonItem == null)
        {
            MessageTipManager.ShowTips((int)TipsGlobalConfigOfStrId.NotSelectedCompoundItem);
            return;
        }

        if (this.m_bIsMaterialShortage)
        {
            MessageTipManager.ShowTips((int)TipsGlobalConfigOfStrId.NotEnoughMaterial);
            return;
        }

        // Fewer than three filled slots shows the same not-enough-material tip as a material
        // shortage.
        if (GetPutInEquipCount() < 3)
        {   // 三个插槽
            MessageTipManager.ShowTips((int)TipsGlobalConfigOfStrId.NotEnoughMaterial);
            return;
        }
        Continue();
    }

    private void ConfirmCompound()
    {
        // The request carries the target ID and the GUIDs of the filled slots, in slot order. The
        // reply comes back through the GC_NewCompound_Ret event registered in HandleOnEnable.
        GC_SearchFriend_Ret.CG_NewCompound_Ask msg = new GC_SearchFriend_Ret.CG_NewCompound_Ask();
        msg.ItemId = this.m_targetCommonItem.ID;
        msg.IsEquipCompound = false;
        if (this.m_equipItemInfo_1.m_CItem != null)
        {
            msg.MaterialEquip.Add(this.m_equipItemInfo_1.m_CItem.Guid);
        }
        if (this.m_equipItemInfo_2.m_CItem != null)
        {
            msg.MaterialEquip.Add(this.m_equipItemInfo_2.m_CItem.Guid);
        }
        if (this.m_equipItemInfo_3.m_CItem != null)
        {
            msg.MaterialEquip.Add(this.m_equipItemInfo_3.m_CItem.Guid);
        }
        // Nothing on screen changes until the reply arrives.
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 锻造前确认
    /// </summary>
    private void Continue()
    {
        // Below 100% the player confirms through an OK/Cancel box whose text includes the rate; at
        // 100% the request is sent at once.
        if (m_rate < 100)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1548}", m_rate), string.Empty, ConfirmCompound, Cancle,
                NGUIText.Alignment.Center, -1, -1,
                StrDictionary.GetClientDictionaryString("#{1669104}"), StrDictionary.GetClientDictionaryString("#{1669105}"), null);
        }
        else
        {
            ConfirmCompound();
        }
    }
    /// <summary>
    /// Cancel handler for the confirmation box; closing it sends nothing.
    /// </summary>
    private void Cancle() { }

    /// <summary>
    /// 更新锻造结果
    /// </summary>
    /// <param name="vMsg"></param>
    private void UpdateCompoundResult(GC_SearchFriend_Ret.GC_NewCompound_Ret vMsg)
    {
        // Runs for both results: it reloads the target, clears the three slots and recomputes the
        // material, so the screen matches the bag after the server reply.
        SetRightInfo(m_targetCommonItem);

        // On success the effect depends on the quality of the returned item: gold items use the
        // second success effect, all others the first.
        if (vMsg.Result)
        {   // 需要判断物品品阶转义(临时、成品) 播放特效
            Tab_ShenShouEquipBase vCommonItem = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vMsg.ItemId);
            if (vCommonItem == null)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            // Each effect is created under m_effectContainer with a group name, so that
            // HandleOnDisable can remove it by that name.
            if (vCommonItem.Quality == (int)EItemQualityType.GOLD)
            {
                sb.Append("UIEffect/").Append(COMPOUND_SUCCESS_EFFECT_NAME_2);
                EffectManager.Instance.CreateEffect(sb.ToString(), m_effectContainer, 0, COMPOUND_SUCCESS_EFFECT_NAME_2, 2000);
            }
            else
            {
                sb.Append("UIEffect/").Append(COMPOUND_SUCCESS_EFFECT_NAME_1);
                EffectManager.Instance.CreateEffect(sb.ToString(), m_effectContainer, 0, COMPOUND_SUCCESS_EFFECT_NAME_1, 2000);
            }
            GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundName.UI_Equip_Compose);
        }
        else
        {
            StringBuilder sb = new StringBuilder();
            // Failure plays the failure effect and no sound.
            sb.Append("UIEffect/").Append(COMPOUND_FAIL_EFFECT_NAME_1);
            EffectManager.Instance.CreateEffect(sb.ToString(), m_effectContainer, 0, COMPOUND_SUCCESS_EFFECT_NAME_1, 2000);
        }
    }

    /// <summary>
    /// 一键选择
    /// </summary>
    public void OneKeyBtnOnClick()
    {
        // GetEquipList is given this panel and true; an empty list shows a tip and changes no
        // slot.
        List<GC_SearchFriend_Ret.SMDShenShouItem> lstList = PetSelectEquipListPanel.GetEquipList(this, true);
        if (lstList.Count == 0)
        {
            MessageTipManager.ShowTips((int)TipsGlobalConfigOfStrId.NotHavingConditionalEquip);
            return;
        }
        // _index moves forward only when a slot is filled, so the list is spread over the empty
        // slots in order. With two candidates and slot 1 already filled, slot 2 gets list[0] and
        // slot 3 gets list[1].
        int _index = 0;
        // The first check needs no bounds test, because the list is known to be non-empty here.
        if (this.m_equipItemInfo_1.GetState() == PetEquipItemInfo.EState.Empty)
        {
            this.m_equipItemInfo_1.SetSate(PetEquipItemInfo.EState.Item, lstList[_index++]);
        }
        if (_index < lstList.Count && this.m_equipItemInfo_2.GetState() == PetEquipItemInfo.EState.Empty)
        {
            this.m_equipItemInfo_2.SetSate(PetEquipItemInfo.EState.Item, lstList[_index++]);
        }
        if ((_index < lstList.Count) && this.m_equipItemInfo_3.GetState() == PetEquipItemInfo.EState.Empty)
        {
            this.m_equipItemInfo_3.SetSate(PetEquipItemInfo.EState.Item, lstList[_index++]);
        }
        // Recomputes the rate and slot glow after the slots change, as SetRightInfo does.
        UpdateRate();
        SyncAllBreathing();
    }

    /// <summary>
    /// 介绍按钮
    /// </summary>
    public void IntroBtnOnClick()
    {

        // Does nothing until a main category has been selected.
        if (m_curMainTableItem == null)
        {
            return;
        }

        string strTitle = StrDictionary.GetClientDictionaryString("#{1554}");
        string strContent = string.Empty;
        // Category ID 501 selects one help text; every other category gets the second.
        if (m_curMainTableItem.m_itemCompoundType.ID == 501)
        {
            strContent = StrDictionary.GetClientDictionaryString("#{1563}");
        }
        else
        {
            strContent = StrDictionary.GetClientDictionaryString("#{1564}");
        }
        // The help box opens with left-aligned text.
        HelpTipsUI.OpenWaitBox(strContent, strTitle, NGUIText.Alignment.Left);
    }
    /// <summary>
    /// 获取装备类型 饮食 首饰 武器
    /// </summary>
    public Tab_ItemCompoundType GetEquipCompoundType()
    {
        // Requires a selected main item; calling it before any selection throws.
        return m_curMainTableItem.m_itemCompoundType;
    }
    /// <summary>
    /// 获取装备的品阶
    /// </summary>
    public int GetPinJie()
    {
        // Requires a selected sub item.
        return m_curSubTableItem.PinJie;
    }
    /// <summary>
    /// 播放宠物背景光效
    /// </summary>
    public void SyncAllBreathing()
    {
        // All three slots are updated together.
        this.m_equipItemInfo_1.SyncBreathing();
        this.m_equipItemInfo_2.SyncBreathing();
        this.m_equipItemInfo_3.SyncBreathing();
    }

    /// <summary>
    /// 监听Enable事件
    /// </summary>
    private void HandleOnEnable(string str)
    {
        // Enable and disable events are global and carry an object name; only events for this
        // panel's root are handled.
        if (!IsEqualObjName(str))
        {
            return;
        }
        // These two listeners live only while the panel is enabled, so compound replies and bag
        // changes are ignored while it is hidden.
        CEventManager.Instance.RegisterEvent<GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.GC_NewCompound_Ret, UpdateCompoundResult);
        // Bag changes refresh the gold material count and its shortage flag.
        CEventManager.Instance.RegisterEvent(EEventType.BagItemCountChange, UpdateMaterial);
    }

    /// <summary>
    /// 监听Disable事件
    /// </summary>
    private void HandleOnDisable(string str)
    {
        // Same name filter as HandleOnEnable, so each event pair attaches and detaches the same
        // listeners.
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Detaches the same two listeners that HandleOnEnable attaches.
        CEventManager.Instance.UnRegisterEvent<GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.GC_NewCompound_Ret, UpdateCompoundResult);
        CEventManager.Instance.UnRegisterEvent(EEventType.BagItemCountChange, UpdateMaterial);
        // Removes every effect group this panel creates, so none keep playing after the panel is
        // hidden.
        EffectManager.Instance.RemoveByGroupName(COMPOUND_SUCCESS_EFFECT_NAME_1);
        EffectManager.Instance.RemoveByGroupName(COMPOUND_SUCCESS_EFFECT_NAME_2);
        EffectManager.Instance.RemoveByGroupName(COMPOUND_FAIL_EFFECT_NAME_1);
    }

    public override void Dispose()
    {
        // First runs the disable cleanup for this panel, then detaches the global listeners that
        // Awake attached.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Event_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Event_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Set by CheckExpand, and cleared by onDragStart or by the collapse branch of
    /// MainTableItemOnClick, which scrolls back only when it is still set.
    /// </summary>
    bool m_isAutoScrolled;
    /// <summary>
    /// Attached to the scroll view's onDragStarted in InitScrollView.
    /// </summary>
    private void onDragStart()
    {
        m_isAutoScrolled = false;
    }
}
