/*
 * Drives a diamond inlay panel for the player's worn equipment: a left scroll list shows each
 * eligible equip with a row of its slots, a middle area shows the slots of the selected equip, and
 * a right area shows that equip itself. Awake binds the widgets from the root's AttributeList,
 * builds the lists and fills the left view. That fill marks hints and, on first open, auto-selects
 * an equip, whose slots then drive the middle-area hints. Server results for inlay, take-off and
 * level-up are handled by listeners registered in HandleOnEnable and removed in HandleOnDisable.
 * Each result refreshes the affected row and slot, recomputes hints and redraws the percentage
 * labels.
 */
using Games.GlobeDefine;
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Games.Item;

/// <summary>
/// 砖石界面,自然名称:钳
/// </summary>
public class InlayPanel : TattoSubPanelBase
{
    /// <summary>
    /// Widgets below are assigned by SetAttributes from fixed AttributeList indexes, so any public
    /// values set elsewhere are overwritten on Awake.
    /// </summary>
    public UIScrollView m_leftScrollView;
    public UIGrid m_leftGrid;
    public GameObject m_prfbLeftSubTableItem;
    public GameObject m_prfbLeftTableItem;
    public GameObject m_leftTitle;

    public GameObject m_rightContentContainer;
    public UIItemCtrl m_rightEquip;

    public GameObject m_diamondLevelUpPanel;
    public GameObject m_selectDiamondListPanel;
    public GameObject m_slotContainer;
    public GameObject m_GoldItem;
    public GameObject m_ParentForGoldItem;
    /// <summary>
    /// Holds the looping effect created in Awake, shown at scale 0.7 and hidden when
    /// HIDE_INLAY_POINT fires.
    /// </summary>
    public GameObject m_effectPoint; //包含动效,spark_ui_4. 钻孔选中特效
    public UILabel m_tipsLabel;
    public GameObject m_CuiLianLevelContainer;
    InlayData m_inlayData;

    /// <summary>
    /// Worn equipment sorted ascending by its attribute-table Component; every left-list pass, hint
    /// pass and auto-selection walks it in this order.
    /// </summary>
    List<CItem> m_equipList;
    /// <summary>
    /// Index of the selected left item, stored into InlayData when jumping to the compound panel so
    /// the selection can be restored on return.
    /// </summary>
    public int m_leftSelectIndex = -1;
    int m_midSelectIndex = -1;

    /// <summary>
    /// True until the first left click finishes; that first click may restore a saved selection and
    /// auto-scroll instead of using the clicked object.
    /// </summary>
    private bool m_isFirstTime;

#region List Index

    /// <summary>
    /// Orders integers descending, since y - x is positive when y is larger.
    /// </summary>
    class SortByItemId : Comparer<int>
    {
        public override int Compare(int x, int y)
        {
            return y - x;
        }
    }

    /// <summary>
    /// Orders diamond rows by DiamondLevel, highest first.
    /// </summary>
    class SortedByDiamondLevel : Comparer<Tab_DiamondBase>
    {
        public override int Compare(Tab_DiamondBase x, Tab_DiamondBase y)
        {
            return y.DiamondLevel - x.DiamondLevel;
        }
    }

#endregion

#region prperties variables

    /// <summary>
    /// One entry per eligible equip, in the same order as the left grid's children, so an entry's
    /// Index is also its child index.
    /// </summary>
    List<Qian_item_1> m_leftList;
    /// <summary>
    /// One SlotItemInfo per child of the slot container, reused for whichever equip is selected;
    /// SetRightPanelInfo addresses it by slot index.
    /// </summary>
    List<SlotItemInfo> m_slotItemInfoList;

    Qian_item_1 m_leftSelectItem;
    private CItemContainer m_backPack;

    private Vector3 m_mindScrollViewOrgPosit;
    private  string INLAY_EFFECT_NAME;
    private  string CYCLE_EFFECT_NAME;

#endregion

    /// <summary>
    /// Effect names double as group names, so HandleOnDisable can remove every instance created
    /// under them.
    /// </summary>
    void InitVariables()
    {
        m_isFirstTime = true;
        INLAY_EFFECT_NAME = "BG_UI_baoshi_fang_sao";
        CYCLE_EFFECT_NAME = "BG_UI_shenqi_NEW_05";
    }

    private bool m_bIsMidScrollViewInited = false;

    private Tab_RoleBaseAttr m_RoleBaseAttr;

    public bool m_isGoToCompound = false;

    /// <summary>
    /// 当前选中的装备上的钻孔信息
    /// </summary>
    SlotItemInfo m_curSlotItemInfo;

    /// <summary>
    /// 横向列表当前显示的钻石的颜色列表,0-4
    /// </summary>
    private List<int> m_horizDiamonds;

    /// <summary>
    /// 当前打开界面显示装备
    /// </summary>
    CItem m_CurrEquip = null;

    /// <summary>
    /// 当前选中的砖石类型
    /// </summary>
    /// <value>The type of the current diamond.</value>
    private int CurrentDiamondType
    {
        get;
        set;
    }

    /// <summary>
    /// Order matters: widgets must be bound by SetAttributes before slots, events and lists use
    /// them, and the left view must be filled before HandleOnEnable calls RefreshCuiLianLevelLabel,
    /// which needs the equip the fill selected.
    /// </summary>
    public override void Awake()
    {
        // 变量初始化
        InitVariables();

        SetAttributes();
        m_horizDiamonds = new List<int>();
        // Four zeros so SetHorizTableItem can write by position without growing the list; rows
        // with more than four slots would overflow it.
        for (int i = 0; i < 4; i++)
        {
            m_horizDiamonds.Add(0);
        }

        m_isGoToCompound = false;

        m_leftSelectIndex = -1;
        m_midSelectIndex = -1;

        m_RoleBaseAttr =
            DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(
                ObjManager.GetInstance().MainPlayer.BaseAttr.RoleBaseID);

        m_bIsMidScrollViewInited = false;

        m_leftList = new List<Qian_item_1>();
        m_slotItemInfoList = new List<SlotItemInfo>();

        //给队列中的每一个钻孔进行 Info初始化
        for (int i = 0; i < m_slotContainer.transform.childCount; i++)
        {
            // SetAttributes already ensured this component exists, so this fetches it; list
            // position equals the slot's child index.
            SlotItemInfo temp = CheckAndAddComp<SlotItemInfo>(m_slotContainer.transform.GetChild(i).gameObject);
            m_slotItemInfoList.Add(temp);
        }

        m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;

        m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;

        //初始化当前装备栏的内容，及自身的装备信息
        m_equipList =
            GameManager.gameManager.PlayerDataPool.EquipPack.ItemList
            .OrderBy (item => item.GetEquipAttrTab.Component)
            .ToList(); //这里是各个颜色的装备

        BindDiamondItemEvents(); // 钻孔区 4个的回调
        m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{1645}");

        StringBuilder str = new StringBuilder();
        str.Append("UIEffect/").Append(CYCLE_EFFECT_NAME);
        EffectManager.Instance.CreateEffect(
            str.ToString(), m_effectPoint, 0, CYCLE_EFFECT_NAME, -1, null);
        m_effectPoint.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        str = null;

        // If no worn equip maps to a valid equip point, the left list stays empty and every middle
        // slot is shown locked with no tips or hints.
        if (IsHasCanInlayEquip())
        {
            //根据当前装备栏的内容装备填充左边的CScrollView
            FillLeftScrollView();//初始化界面,本质就是一个循坏
        }
        else // 没有有效装备
        {
            //清空中间的CScrollView中不能inlay的装备
            for (int i = 0; i < m_slotItemInfoList.Count; i++)
            {
                m_slotItemInfoList[i].TableItemType = SlotItemInfo.eTableItemType.LOCK;
                m_slotItemInfoList[i].m_lockTipsLabel.gameObject.SetActive(false);
                m_slotItemInfoList[i].ShowHint(false);
            }
        }

        // Registers the server-result listeners now, as the panel may already be shown when Awake
        // runs; later UI_LOAD and UI_UNLOAD events re-register and unregister them.
        HandleOnEnable(rootObj.name);

        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_LOAD, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_UNLOAD, HandleOnDisable);
    }

    /// <summary>
    /// Fixed index contract with the prefab's AttributeList: 0 left scroll view, 1 grid, 2 and 3
    /// row prefabs, 4 title, 5 right container, 6 right equip, 7 to 14 panels, slots, gold, effect
    /// point, tips and label container, 15 and 16 quality effect and title widgets.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();

        m_leftScrollView = attrList.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_leftGrid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_prfbLeftSubTableItem = attrList.m_lstGameObj[2];
        m_prfbLeftTableItem = attrList.m_lstGameObj[3];
        m_leftTitle = attrList.m_lstGameObj[4];
        m_rightContentContainer = attrList.m_lstGameObj[5];
        m_rightEquip = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[6]);
        m_rightEquip.rootObj.GetComponent<UIButton>().onClick.Add(
            new EventDelegate(m_rightEquip.NoneBtnOnClick));

        m_diamondLevelUpPanel = attrList.m_lstGameObj[7];
        m_selectDiamondListPanel = attrList.m_lstGameObj[8];
        m_slotContainer = attrList.m_lstGameObj[9];
        m_GoldItem = attrList.m_lstGameObj[10];
        m_ParentForGoldItem = attrList.m_lstGameObj[11];
        m_effectPoint = attrList.m_lstGameObj[12];
        m_tipsLabel = attrList.m_lstGameObj[13].GetComponent<UILabel>();
        m_CuiLianLevelContainer = attrList.m_lstGameObj[14];

        m_rightEquip.SetQualityEffect(attrList.m_lstGameObj[15]);
        m_rightEquip.SetItemTitle(attrList.m_lstGameObj[16]);

        // Ensures every slot child carries a SlotItemInfo before Awake collects them into
        // m_slotItemInfoList.
        for (int i = 0; i < m_slotContainer.transform.childCount; i++)
        {
            CheckAndAddComp<SlotItemInfo>(m_slotContainer.transform.GetChild(i).gameObject);
        }

        CheckAndAddComp<DiamondLevelUpPanel>(m_diamondLevelUpPanel);
        CheckAndAddComp<SelectDiamondListPane>(m_selectDiamondListPanel.gameObject);
    }

    /// <summary>
    /// Called directly at the end of Awake; instantiates the gold display under its parent and
    /// initialises its money button with type 1.
    /// </summary>
    void Start()
    {
        //金钱信息初始化
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);

        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn((MONEYTYPE)1);
    }

    /// <summary>
    /// Returns true at the first equip that AdjustEquipPoint maps to a real equip point; an empty
    /// equip list gives false.
    /// </summary>
    bool IsHasCanInlayEquip()
    {
        for (int i = 0; i < m_equipList.Count; i++)
        {
            var item = m_equipList[i];
            if (m_inlayData.AdjustEquipPoint(item) != (int)Wear_Equip_Point.ERRO_EQUIP_POINT)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 根据当前装备栏的内容装备填充左边的UIScrollView
    /// 装备栏的装备表现进行一个循环
    /// 
    /// </summary>
    void FillLeftScrollView()
    {
        UIHelper.ClearContainerChildren(m_leftGrid.gameObject);
        m_leftList.Clear();
        m_leftSelectItem = null;
        int index = 0;
        for (int i = 0; i < m_equipList.Count; i++)
        {
            CItem currEquip = m_equipList[i];

            if (m_inlayData.AdjustEquipPoint(currEquip) != (int)Wear_Equip_Point.ERRO_EQUIP_POINT)
            {
                GameObject item = NGUITools.AddChild(m_leftGrid.gameObject, m_prfbLeftTableItem);
                Qian_item_1 item1 = (Qian_item_1)CheckAndAddComp(item, typeof(Qian_item_1));

                m_leftList.Add(item1);

                item1.m_itemCtrl.ChangeItem(currEquip);
				item1.m_itemCtrl.SetEquiped(true); 
                item1.m_nameLabel.text = currEquip.GetName();
                item1.ShowHint(false);

                // Index counts only eligible equips, so it matches the row's position among the
                // grid children, which LeftTableItemOnClick relies on when restoring a saved
                // selection.
                item1.Index = index++;
                item1.m_equipInfo = currEquip;
                // 初始化左侧每个"魔钻石头"的显示的四个属性物品(四条竖线)
                UIEventListener.Get(item).onClick = LeftTableItemOnClick;
                SetHorizTableItem(item1, -1);
            }
        }

        // The grid is repositioned and the scroll view reset before the hint pass, which may
        // scroll to the selected row.
        m_leftGrid.repositionNow = true;
        m_leftScrollView.ResetPosition();
        CheckShowLeftTableItemHint(true);
    }

    /// <summary>
    /// Returns the first left row whose equip maps to the given equip point, or null when none
    /// does.
    /// </summary>
    Qian_item_1 GetLeftTableItemByEquipPoint(int equipPoint)
    {
        Qian_item_1 item1 = null;

        foreach (var item in m_leftList)
        {
            item1 = item;
            if (m_inlayData.AdjustEquipPoint(item1.m_equipInfo) ==
                equipPoint)
            {
                return item1;
            }
        }

        return null;
    }

    void ClearLeftScrollViewHints()
    {
        foreach (var item in m_leftList)
        {
            item.ShowHint(false);
        }
    }

    void ClearMidScrollViewHints()
    {
        foreach (var item in m_slotItemInfoList)
        {
            item.ShowHint(false);
        }
    }

    /// <summary>
    /// Clicks the row only when hintIndex is still 0, then counts the hint, so during a first-time
    /// pass only the first hinted row is auto-selected.
    /// </summary>
    void FirstTimeLeftClick(bool isFirstTime, Qian_item_1 item1, ref int hintIndex)
    {
        if (isFirstTime)
        {
            if (hintIndex == 0)
            {
                LeftTableItemOnClick(item1.rootObj);
            }

            hintIndex++;
        }
    }

    /// <summary>
    /// Finds the middle slot currently bound to this exact equip reference and slot index; slots
    /// are bound only for the displayed equip, so other equips give null.
    /// </summary>
    SlotItemInfo GetSlotItemInfo(CItem vEquip, int nSlotIndex)
    {
        SlotItemInfo slotInfo = null;

        for (int i = 0, count = m_slotItemInfoList.Count; i < count; i++)
        {
            slotInfo = m_slotItemInfoList[i];
            if (slotInfo.m_equipInfo == vEquip &&
                slotInfo.SlotIndex == nSlotIndex)
            {
                return slotInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// 检查显示"魔钻石头"的红色外环 标志
    /// </summary>
    /// <param name="isFirstTime">If set to <c>true</c> is first time.</param>
    void CheckShowLeftTableItemHint(bool isFirstTime)
    {
        if (m_equipList.Count <= 0)
        {
            return;
        }

        // 检查条件是否已经满足
        ClearLeftScrollViewHints();
        ClearMidScrollViewHints();
        int diamondSetType;
        Tab_DiamondSet diamondSet = null;
        Qian_item_1 item1;
        SlotItemInfo slotInfoItem;

        // Counts hinted slots found during the first pass; FirstTimeLeftClick uses it to
        // auto-select only the first hinted equip.
        int hintIndex = 0;

        for (int i = 0; i < m_equipList.Count; i++)
        {
            diamondSetType = m_inlayData.AdjustEquipPoint(m_equipList[i]);
            if (diamondSetType != (int)Wear_Equip_Point.ERRO_EQUIP_POINT)
            {
                diamondSet = DataInstance<Tab_DiamondSet>.Instance.GetDataById(diamondSetType);

                for (int j = 0; j < m_inlayData.m_Data[diamondSetType].SlotArray.Count; j++)
                {
                    // 当钻孔的物品已经解锁 
                    if (InlayData.IsSlotUnLock(m_equipList[i], diamondSetType, j, null, 0))
                    {
                        item1 = GetLeftTableItemByEquipPoint(diamondSetType);

                        // 当前位置没有钻石
                        int diamondId = m_inlayData.m_Data[diamondSetType].SlotArray[j];
                        if (diamondId == (int)eDiamondLockType.LOCK)
                        {
                            if (m_inlayData.IsBagHasThisTypeDiamond(diamondSet.SlotTypeList[j])
                                && item1 != null)
                            {
                                item1.ShowHint(true);
                                FirstTimeLeftClick(isFirstTime, item1, ref hintIndex);
                            }
                        }
	                    else
	                    {
		                    int newDiamondId = -1;
		                    if (m_inlayData.IsHasMoreHighLvlToReplace (diamondId, out newDiamondId))
			                {
			                    item1.ShowHint (true);
			                    FirstTimeLeftClick (isFirstTime, item1, ref hintIndex);
			                }
		                    else
		                    {
			                    Tab_DiamondBase diamondBase =
				                    m_inlayData.GetLevelUpDiamondDataByCurrId(diamondId);
			                    if (null != diamondBase && m_inlayData
				                    .IsEnoughDiamondForLevelUp(diamondBase, diamondSetType, j))
			                    {
				                    item1.ShowHint(true);
				                    FirstTimeLeftClick(isFirstTime, item1, ref hintIndex);
			                    }
		                    }
	                    }
                    }
                }
            }
        }

        // 第一次展开界面默认显示第一个装备,为了配置用钻石品质颜色
        if (isFirstTime && hintIndex == 0 && m_leftList.Count > 0)
        {
            item1 = m_leftList[0];
            LeftTableItemOnClick(item1.rootObj);
        }

        // The middle pass runs after any auto-selection above, because GetSlotItemInfo only
        // matches slots that SetRightPanelInfo has bound to the displayed equip.
        for (int i = 0; i < m_equipList.Count; i++) //装备
        {
            diamondSetType = m_inlayData.AdjustEquipPoint(m_equipList[i]);
            if (diamondSetType != (int) Wear_Equip_Point.ERRO_EQUIP_POINT)
            {
                diamondSet = DataInstance<Tab_DiamondSet>.Instance.GetDataById(diamondSetType);
                if (diamondSet == null)
                {
                    continue;
                }

                for (int j = 0; j < m_inlayData.m_Data[diamondSetType].SlotArray.Count; j++) // 砖石类别
                {
                    if (InlayData.IsSlotUnLock(m_equipList[i], diamondSetType, j, null, 0))
                    {
                            int diamondId = m_inlayData.m_Data[diamondSetType].SlotArray[j];
                            if (diamondId == (int) eDiamondLockType.LOCK)
                            {
                                if (m_inlayData.IsBagHasThisTypeDiamond(diamondSet.SlotTypeList[j]))
                                {
                                    slotInfoItem = GetSlotItemInfo(m_equipList[i],
                                        j);
                                    if (slotInfoItem != null)
                                    {
                                        slotInfoItem.ShowHint(true);
                                    }
                                }
                            }
                            else    
                            {
                                int newDiamondId = -1;
                                if (m_inlayData.IsHasMoreHighLvlToReplace(diamondId, out newDiamondId))
                                {
                                    slotInfoItem = GetSlotItemInfo(m_equipList[i], j);
                                    if (slotInfoItem != null)
                                    {
                                        slotInfoItem.ShowHint(true);
                                    }
                                }
                                else
                                {
                                    slotInfoItem = GetSlotItemInfo(m_equipList[i], j);
	                                Tab_DiamondBase upgradeData =
		                                m_inlayData.GetLevelUpDiamondDataByCurrId(diamondId);
	                                if (upgradeData !=null)
		                                {
				                            if (m_inlayData.IsEnoughDiamondForLevelUp(upgradeData, diamondSetType, j))
			                                {
				                                if (slotInfoItem != null)
				                                {
					                                slotInfoItem.ShowHint(true);
				                                }
			                                }
		                                }
	                                else
	                                {
		                                if (slotInfoItem != null)
		                                {
			                                slotInfoItem.ShowHint(false);
		                                }
	                                }
                                }
                            }
                    }
                }
            }
        }
    }

    // 左侧根据全部砖石列表点击左侧，出现该装备相关的装备品质
    private IEnumerator delayAutoMove(Qian_item_1 item)
    {
        yield return new WaitForSeconds(0.1f);
        var script = item.rootObj.GetComponent<ScrollviewItemFit>();
        if (script != null && item.Index >= 4)
        {
            script.MoveToCenter(-140f);
        }
    }

    /// <summary>
    /// 每个"魔钻石头"的显示的四个属性物品(四条竖线)
    /// </summary>
    /// <param name="go">Item.</param>
    void LeftTableItemOnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect (SoundConfig.Button_Click);
        //------处理由于Left的t_item滑动引起的对应装备点击错误的BUG------
        Qian_item_1 selectItem = null;
        if (m_isFirstTime)
        {
            if (m_inlayData.SelectedEquipIndex != -1
                && m_inlayData.SelectedEquipIndex
                < m_leftGrid.transform.childCount)
            {
                selectItem = CheckAndAddComp<Qian_item_1>(m_leftGrid.transform
                    .GetChild(m_inlayData.SelectedEquipIndex).gameObject);
            }
            else
            {
                selectItem = CheckAndAddComp<Qian_item_1>(go);
            }

            AddAndProcessCoroutine(delayAutoMove(selectItem));

        }
        else
        {
            selectItem = CheckAndAddComp<Qian_item_1>(go);
        }

        // Returning here keeps a repeated click from rebuilding the middle area and recomputing
        // hints.
        if (selectItem.Selected)
        {
            return;
        }

        //------END------

        if (m_leftSelectItem != null)
        {
            m_leftSelectItem.Selected = false;
        }

        m_leftSelectItem = selectItem;
        selectItem.Selected = true;
        m_leftSelectIndex = selectItem.Index;
        // 右侧打开界面时候UI填充
        m_rightEquip.ChangeItem(selectItem.m_equipInfo);
        m_rightEquip.SetShowGetWay(false);
        m_rightEquip.SetEquiped(true);

        // 更新右侧的装备信息
        SetRightPanelInfo(selectItem.m_equipInfo);
        // The first-time click comes from inside CheckShowLeftTableItemHint, so calling it again
        // here would re-enter that pass; later clicks recompute hints for the new selection.
        if (m_isFirstTime)
        {
            m_isFirstTime = false;
        }
        else
        {
            CheckShowLeftTableItemHint(false);
        }
    }

    //绑定角色钻孔的点击事件

    void BindDiamondItemEvents()
    {
        for (int i = 0, count = m_slotContainer.transform.childCount; i < count; i++)
        {
            UIEventListener.Get(m_slotContainer.transform.GetChild(i).gameObject).onClick = SlotItemOnClick;
        }
    }


    /// <summary>
    /// 点击中间单个钻孔事件
    /// </summary>
    /// <param name="vGo">V go.</param>

    void SlotItemOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }


        // The old highlight is cleared before the lock check, so clicking a locked slot leaves no
        // slot highlighted.
        if (m_curSlotItemInfo != null)
        {
            m_curSlotItemInfo.Selected = false;
        }

        SlotItemInfo item = CheckAndAddComp<SlotItemInfo>(vGo);
        if (item.TableItemType == SlotItemInfo.eTableItemType.LOCK)
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect (SoundConfig.Button_Click);
        int existDiamondId = -1;
        if (item.TableItemType == SlotItemInfo.eTableItemType.DIAMOND_INLAYED)
        {
            existDiamondId = item.m_itemCtrl.Item.ItemId;
        }

        UIAnimationUtil.AddPopUIAnimation(2, m_selectDiamondListPanel.gameObject);
        CheckAndAddComp<SelectDiamondListPane>(m_selectDiamondListPanel.gameObject).Init(
            this, (int)item.DiamondSetType, existDiamondId, item.m_equipInfo, item.SlotIndex);

        m_curSlotItemInfo = item;
        m_curSlotItemInfo.Selected = true;

        SyncAllBreathing();
    }

    /// <summary>
    /// 同步呼吸灯的状态
    /// </summary>
    private void SyncAllBreathing()
    {
        for (int i = 0; i < m_slotItemInfoList.Count; i++)
        {
            m_slotItemInfoList[i].SyncBreathing();
        }
    }

    /// <summary>
    /// Binds the middle slots to the equip: slot j of the equip's SlotArray drives
    /// m_slotItemInfoList[j], so the container must have at least as many children as the array. A
    /// value of 0 means unlocked and empty; any other value is the inlaid diamond id.
    /// </summary>
    void SetRightPanelInfo(CItem vEquip)
    {
        m_CurrEquip = vEquip;
        int diamondSetType = m_inlayData.AdjustEquipPoint(vEquip);

        List<int> slotArray = m_inlayData.m_Data[diamondSetType].SlotArray;

        SlotItemInfo item;
        Tab_DiamondSet diamondSet;
        StringBuilder builder = new StringBuilder();

        for (int j = 0; j < slotArray.Count; j++)
        {
            item = m_slotItemInfoList[j];
            diamondSet = DataInstance<Tab_DiamondSet>.Instance.GetDataById(diamondSetType);
            item.DiamondSetType = (eDiamondSetType)diamondSet.SlotTypeList[j];
            item.m_equipInfo = vEquip;
            item.SlotIndex = j;

            if (InlayData.IsSlotUnLock(vEquip, diamondSetType, j, null, 0))
            {
                if (slotArray[j] != 0)
                {
                    item.TableItemType = SlotItemInfo.eTableItemType.DIAMOND_INLAYED;
                    item.SetDiamondInfo(slotArray[j]);
                }
                else
                {
                    item.TableItemType = SlotItemInfo.eTableItemType.CAN_INLAY;
                    builder.Remove(0, builder.Length);
                    // The empty-slot tip key is computed from the slot type, e.g. slot type 3
                    // gives 1636 + 3 - 1 = 1638, so the key is "#{1638}", whose text is inserted
                    // into "#{1634}".
                    builder.Append("#{").Append(
                        1636 + diamondSet.SlotTypeList[j] - 1).Append("}");
                    item.m_emptyTipsLabel.text =
                         StrDictionary.GetClientDictionaryString(
                            "#{1634}", StrDictionary.GetClientDictionaryString(
                                builder.ToString()));
                    SyncAllBreathing();
                }
            }
            else
            {
                item.TableItemType = SlotItemInfo.eTableItemType.LOCK;
                // Slot index 3 shows the unlock VIP level; the other slots show their entry from
                // UnlockGodWordLevelList.
                if (j == 3)
                {
                    //第4个锁只有vip
					item.m_lockTipsLabel.text =
                        StrDictionary.GetClientDictionaryString("#{1643}",diamondSet.UnlockGodVIPLevel);
                }
                else
                {
                    item.m_lockTipsLabel.text =
                        StrDictionary.GetClientDictionaryString("#{1633}",
                            diamondSet.UnlockGodWordLevelList[j]);
                }
                
            }
        }

        RefreshCuiLianLevelLabel();
    }

    /// <summary>
    /// 清空淬炼等级Label
    /// </summary>
    void ClearLevelLabel()
    {
        if (m_CuiLianLevelContainer == null)
        {
            return;
        }

        for (int i = 0; i < m_CuiLianLevelContainer.transform.childCount; i++)
        {
            m_CuiLianLevelContainer.transform.GetChild(i).GetComponent<UILabel>().text = "";
        }
    }

    /// <summary>
    /// 刷新淬炼等级Label
    /// </summary>
    void RefreshCuiLianLevelLabel()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)eFunctionOpen.FUNCTIONOPEN_CUILIAN))
        {
            return;
        }

        if (m_CuiLianLevelContainer == null)
        {
            return;
        }

        if (m_CurrEquip == null)
        {
            return;
        }

        ClearLevelLabel();

        int diamondSetType = m_inlayData.AdjustEquipPoint(m_CurrEquip);

        List<int> slotArray = m_inlayData.m_Data[diamondSetType].SlotArray;
        List<int> CuiLianArray = m_inlayData.m_Data[diamondSetType].CuiLianArray;
        for (int j = 0; j < slotArray.Count; j++)
        {
            if (InlayData.IsSlotUnLock(m_CurrEquip, diamondSetType, j, null, 0))
            {
                //有装备并且淬炼等级大于0
                if (slotArray[j] != 0 && CuiLianArray[j] > 0)
                {
                    // Each level shows as five percent, e.g. level 3 gives "15%"; slots that are
                    // empty, locked or at level 0 keep the blank from ClearLevelLabel.
                    m_CuiLianLevelContainer.transform.GetChild(j).GetComponent<UILabel>().text = (CuiLianArray[j] * 5).ToString() + "%";
                }
            }
        }
    }

    /// <summary>
    /// Saves the current selections before showing the compound panel; m_isGoToCompound stops
    /// HandleOnDisable from clearing them, so LeftTableItemOnClick can restore the equip on return.
    /// </summary>
    public void QuickCompoundBtnOnClick()
    {
        m_isGoToCompound = true;
        m_inlayData.SelectedEquipIndex = m_leftSelectIndex;
        m_inlayData.SelectedSlotIndex = m_midSelectIndex;
        UIManager.ShowUI(UIInfo.DiamondCompoundPanel, OnShowQuickCompoundPanel);
    }

    public void NormalCompoundBtnOnClick()
    {
        m_isGoToCompound = true;
        m_inlayData.SelectedEquipIndex = m_leftSelectIndex;
        m_inlayData.SelectedSlotIndex = m_midSelectIndex;
        UIManager.ShowUI(UIInfo.DiamondCompoundPanel, OnShowNormalCompoundPanel);
    }

    /// <summary>
    /// After the compound panel loads, its normal-mode start delegate is set; the delegate has an
    /// empty body.
    /// </summary>
    void OnShowNormalCompoundPanel(bool bSucc, object[] param)
    {
        GameObject compoundTable = UIManager.GetUIByUIInfo(UIInfo.DiamondCompoundPanel);
        if (compoundTable != null)
        {
            CheckAndAddComp<DiamondCompoundPanel>(compoundTable).SetNormalOnStartDelegate(SetNormalCompoundParams);
        }
    }

    void SetNormalCompoundParams()
    { }

    /// <summary>
    /// Same as the normal path but sets the quick-mode start delegate.
    /// </summary>
    void OnShowQuickCompoundPanel(bool bSucc, object[] param)
    {
        GameObject compoundTable = UIManager.GetUIByUIInfo(UIInfo.DiamondCompoundPanel);
        if (compoundTable != null)
        {
            CheckAndAddComp<DiamondCompoundPanel>(compoundTable).SetQuickOnStartDelegate(SetQuickCompoundParams);
        }
        
    }

    void SetQuickCompoundParams()
    {
    }

    public void ShopBtnOnClick()
    {
    }

    public void HelpTipsBtnOnClick()
    {
        string title = StrDictionary.GetClientDictionaryString("#{1601}");
        string message = StrDictionary.GetClientDictionaryString("#{1600}");

        // The title's literal backslash-n pairs become real line breaks before the box opens.
        HelpTipsUI.OpenWaitBox(title.Replace("\\n", "\n"), message,
            NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Counts nonzero entries in m_horizDiamonds, which hold the slot values written by the most
    /// recent SetHorizTableItem call.
    /// </summary>
    int GetCurrentDiamondCount()
    {
        int count = 0;
        for (int i = 0; i < m_horizDiamonds.Count; i++)
        {
            if (m_horizDiamonds[i] != 0)
            {
                count++;
            }
        }

        return count;
    }

    #region NEW 左侧单个tableItem的横向排版

    /// <summary>
    /// 按钻孔是否空左右排序，还是按钻孔颜色左右排序
    /// </summary>
    /// <returns>The sorted index list.</returns>
    /// <param name="lstSlotArray">Lst slot array.</param>
    List<int> GetSortedIndexList(CItem vEquip, List<int> lstSlotArray)
    {
        List<int> lstIndex = new List<int>();

        int diamondSetType = m_inlayData.AdjustEquipPoint(vEquip);
        for (int i = 0; i < lstSlotArray.Count; i++)
        {
            if (lstSlotArray[i] != 0 && InlayData.IsSlotUnLock(vEquip, diamondSetType, i, null, 0))
            {
                lstIndex.Add(i);
            }
        }

        for (int i = 0; i < lstSlotArray.Count; i++)
        {
            if (lstSlotArray[i] == 0 && InlayData.IsSlotUnLock(vEquip, diamondSetType, i, null, 0))
            {
                lstIndex.Add(i);
            }
        }

        for (int i = 0; i < lstSlotArray.Count; i++)
        {
            if (lstIndex.IndexOf(i) == -1) //有锁的情况
            {
                lstIndex.Add(i);
            }
        }

        return lstIndex;
    }

    /// <summary>
    /// 龙空魔钻石头的横向四个属性物品设置
    /// </summary>
    /// <param name="item1">Item1.</param>
    /// <param name="slotIndex">砖石的位置.</param>
    /// <param name="isInit">If set to <c>true</c> is init.</param>
    void SetHorizTableItem(Qian_item_1 item1, int slotIndex, bool isInit = true)
    {
        HorzSlotItem horizSlotItem;
        int diamondSetType = m_inlayData.AdjustEquipPoint(item1.m_equipInfo);
        List<int> slotArray = m_inlayData.m_Data[diamondSetType].SlotArray;
        Tab_DiamondSet diamondSet = DataInstance<Tab_DiamondSet>.Instance.GetDataById(diamondSetType);
        Tab_CommonItem diamondCommonItem;
        GameObject go;
        CItem diamondItem;
        List<int> lstDiamondIndex = GetSortedIndexList(item1.m_equipInfo, slotArray);

        for (int i = 0; i < lstDiamondIndex.Count; i++)
        {
            int j = lstDiamondIndex[i];
            if (isInit)
            {
                go = NGUITools.AddChild(item1.m_grid.gameObject, m_prfbLeftSubTableItem);
                horizSlotItem = CheckAndAddComp<HorzSlotItem>(go);
            }
            else
            {
                horizSlotItem = CheckAndAddComp<HorzSlotItem>(
                    item1.m_grid.transform.GetChild(i).gameObject);
            }

            // Records the slot value by display position, overwriting what the previous row
            // stored.
            m_horizDiamonds[i] = slotArray[j];
            if (InlayData.IsSlotUnLock(item1.m_equipInfo, diamondSetType, j, null, 0))
            {
                if (slotArray[j] == 0)
                {
                    horizSlotItem.TableItemType = HorzSlotItem.eTableItemType.CAN_INLAY;
                    horizSlotItem.DiamondId = 0;
                }
                else
                {
                    horizSlotItem.TableItemType = HorzSlotItem.eTableItemType.DIAMOND_INLAYED;
                    diamondCommonItem =
                        DataInstance<Tab_CommonItem>.Instance.GetDataById(slotArray[j]);
                    // A temporary item carrying only the diamond's id so the item control can draw
                    // its icon.
                    diamondItem = new CItem();
                    diamondItem.ItemId = diamondCommonItem.Id;
                    horizSlotItem.m_itemCtrl.ChangeItem(diamondItem);
                    horizSlotItem.m_itemCtrl.SetShowGetWay(false);
                    horizSlotItem.DiamondId = diamondCommonItem.Id;
                }
            }
            else // 锁
            {
                horizSlotItem.TableItemType = HorzSlotItem.eTableItemType.LOCK;
            }
        }
    }

    #endregion


    private void UpdateInlayInfo(GC_DispatchEventList.GC_DiamondInlay_Ret vMsg)
    {
        CommonUpdateInlayInfo(vMsg.equipPoint, vMsg.slotIndex);
    }

    /// <summary>
    /// Shared by the inlay and level-up results: the left row for the equip point is redrawn in
    /// place, and if the middle area shows that equip, the matching slot is set to the new diamond
    /// with an effect lasting 2000 and a sound.
    /// </summary>
    private void CommonUpdateInlayInfo(int nEquipPoint, int nSlotIndex)
    {
        Qian_item_1 item1 = null;
        SlotItemInfo slotInfoItem;
        List<int> slotArray = null;
        StringBuilder builder = new StringBuilder();

        foreach (var item in m_leftList)
        {
            item1 = item;
            if (m_inlayData.AdjustEquipPoint(item1.m_equipInfo) == nEquipPoint)
            {
                // Reuses the row's existing children, because the row's slot count is unchanged
                // and only the contents and their sorted order shift.
                SetHorizTableItem(item1, nSlotIndex, false);
                for (int j = 0; j < m_slotItemInfoList.Count; j++)
                {
                    slotInfoItem = m_slotItemInfoList[j];
                    if (j == nSlotIndex && slotInfoItem.m_equipInfo == item1.m_equipInfo)
                    {
                        slotArray = m_inlayData.m_Data[nEquipPoint].SlotArray;
                        Tab_CommonItem diamondCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(slotArray[j]);

                        Tab_DiamondBase diamondhanghang =
                            DataInstance<Tab_DiamondBase>.Instance.GetDataById(slotArray[j]);
                        slotInfoItem.TableItemType = SlotItemInfo.eTableItemType.DIAMOND_INLAYED;
                        slotInfoItem.SetDiamondInfo(slotArray[j]);

                        builder.Remove(0, builder.Length);
                        builder.Append("UIEffect/").Append(INLAY_EFFECT_NAME);
                        EffectManager.Instance.CreateEffect(
                            builder.ToString(), slotInfoItem.m_itemCtrl.rootObj,
                            0, INLAY_EFFECT_NAME, 2000);

                        GameManager.gameManager.SoundManager.PlaySoundEffect (SoundConfig.Diamond_Inlay);

                        break;
                    }
                }
            }
        }

        // A diamond consumed or moved can change hints on every equip, so both hint passes and the
        // labels are recomputed.
        CheckShowLeftTableItemHint(false);
        RefreshCuiLianLevelLabel();
    }

    /// <summary>
    /// After a take-off result, the left row is redrawn; if the middle area shows that equip, it is
    /// rebuilt through SetRightPanelInfo so the emptied slot gets its empty-slot tip. Hints and
    /// labels are then recomputed.
    /// </summary>
    private void UpdateTakeOffInfo(GC_DispatchEventList.GC_DiamondTakeOff_Ret vMsg)
    {
        Qian_item_1 item1 = null;
        SlotItemInfo slotInfoItem;

        foreach (var item in m_leftList)
        {
            item1 = item;
            if (m_inlayData.AdjustEquipPoint(item1.m_equipInfo) == vMsg.equipPoint)
            {
                SetHorizTableItem(item1, vMsg.slotIndex, false);
                for (int j = 0; j < m_slotItemInfoList.Count; j++)
                {
                    slotInfoItem = m_slotItemInfoList[j];
                    if (j == vMsg.slotIndex && slotInfoItem.m_equipInfo == item1.m_equipInfo)
                    {
                        slotInfoItem.TableItemType = SlotItemInfo.eTableItemType.CAN_INLAY;
                        //更新当前显示的物品信息
                        SetRightPanelInfo(slotInfoItem.m_equipInfo);
                        //刷新呼吸灯
                        SyncAllBreathing();
                        GameManager.gameManager.SoundManager.PlaySoundEffect (SoundConfig.Diamond_TakeOff);
                        break;
                    }
                }
            }
        }

        CheckShowLeftTableItemHint(false);
        RefreshCuiLianLevelLabel();
    }

    private void UpdateDiamondLevelUp(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret vMsg)
    {
        CommonUpdateInlayInfo(vMsg.equipPoint, vMsg.slotIndex);
    }

    #region event handle function

	//注册监听事件
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        {
            CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_DiamondInlay_Ret>(
                EEventType.GE_GC_DiamondInlay_Ret, UpdateInlayInfo);
            CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_DiamondTakeOff_Ret>(
                EEventType.GE_GC_DiamondTakeOff_Ret, UpdateTakeOffInfo);
            CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret>
                (EEventType.GE_DIAMOND_LEVELUP, UpdateDiamondLevelUp);

	        CEventManager.Instance.RegisterEvent(EEventType.HIDE_INLAY_POINT, HideEffectPanel);

            RefreshCuiLianLevelLabel();
        }
    }

    /// <summary>
    /// Reacts only to this panel's own unload: listeners and both effect groups are removed, and
    /// saved selections are cleared unless the compound panel was opened.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        {
            CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_DiamondInlay_Ret>(
                EEventType.GE_GC_DiamondInlay_Ret, UpdateInlayInfo);
            CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_DiamondTakeOff_Ret>(
                EEventType.GE_GC_DiamondTakeOff_Ret, UpdateTakeOffInfo);
            CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret>
                (EEventType.GE_DIAMOND_LEVELUP, UpdateDiamondLevelUp);

            CEventManager.Instance.UnRegisterEvent(EEventType.HIDE_INLAY_POINT, HideEffectPanel);
            EffectManager.Instance.RemoveByGroupName(INLAY_EFFECT_NAME);
            EffectManager.Instance.RemoveByGroupName(CYCLE_EFFECT_NAME);
            if (!m_isGoToCompound)
            {
                m_inlayData.ClearSelections();
            }
        }
    }


    private void HideEffectPanel()
    {
        m_effectPoint.gameObject.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Runs the unload teardown for this panel, then removes the load and unload hooks that Awake
    /// registered, so no handler outlives the panel.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_LOAD, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_UNLOAD, HandleOnDisable);
    }
}
