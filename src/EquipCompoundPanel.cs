/*
 * Runs an equipment compound panel. A two-level menu on the left picks the item to make: first a
 * category, then a tier or recipe. The right side shows one of three views: an empty view, a list
 * of equip points, or the compound view with a material slot, five equipment slots, a success-rate
 * label and a preview of the target. Selection runs MainTableItemOnClick → FillSubGrid →
 * SubTableItemOnClick, then either InitEquipPointScrollView and EquipPointTableItemOnClick, or
 * straight to SetRightInfo, which resets slots, material and rate for the chosen target. Slots are
 * filled through the picker opened by EquipItemInfoOnClick or by OneKeyBtnOnClick;
 * CompoundBtnOnClick checks material and slot counts before ConfirmCompound sends
 * CG_NewCompound_Ask, and the GC_NewCompound_Ret reply refreshes the view and plays an effect.
 * Init must run before any menu handler, because it stores the player attributes and backpack and
 * builds the menu rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;
using System.Text;
using CG_NewCompound_Ask = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask;
using GC_NewCompound_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret;

public class EquipCompoundPanel : ComponentBase
{
    #region member var define

    /// <summary>
    /// Shows the rate text assembled in UpdateRate.
    /// </summary>
    private UILabel m_successfulLabel;

    /// <summary>
    /// Material slot. It is shown only for gold targets and non-Normal recipes; otherwise
    /// m_leftLock_1 is shown in its place (see SetRightInfo).
    /// </summary>
    private UIItemCtrl m_leftItemCtrl_1;
  
    /// <summary>
    /// Preview of the compound target, filled at the end of SetRightInfo with count 1 and the table
    /// star count.
    /// </summary>
    private UIItemCtrl m_tgtItemCtrl;

    private GameObject m_leftLock_1;

    private UISprite m_moneyIcon;

    private UILabel m_moneyConsumeLabel;

    private GameObject m_prfbMainTableItem;

    private GameObject m_prfbSubTableItem;

    private GameObject m_effectContainer;

    private GameObject m_bottomInfoContainer;

    //右边的合成界面
    private GameObject m_compoundPanel;

    //右边为空界面
    private GameObject m_emptyPanel;

    //右边选择装备部位界面
    private GameObject m_selectEquipPointPanel;

    private GameObject m_selectEquipListPanel;

    private GameObject m_prfbEquipPointTableItem;

    private UIScrollView m_equipPointScrollView;

    private UIGrid m_equipPointGrid;

    /// <summary>
    /// The five equipment input slots. ClearRightEquipInfo decides which start Empty and which
    /// start Lock for the current target, and UpdateRate, CompoundBtnOnClick and ConfirmCompound
    /// count or read them in the order 1 to 5.
    /// </summary>
    private EquipItemInfo m_equipItemInfo_1;

    private EquipItemInfo m_equipItemInfo_2;

    private EquipItemInfo m_equipItemInfo_3;

    private EquipItemInfo m_equipItemInfo_4;

    private EquipItemInfo m_equipItemInfo_5;

    private UIScrollView m_newScrollView;

    private UIGrid m_mainGrid;

    private UIGrid m_subGrid;

    /// <summary>
    /// Selects the visible right-hand view; SetRightPanelState keeps exactly one of the three
    /// active.
    /// </summary>
    private enum ERightPanelState
    {
        Empty,
        SelectEquipPoint,
        Compound
    }

    /// <summary>
    /// Guards the one-time setup in Init, so menu rows and slot bindings are built once even when
    /// Init is called again.
    /// </summary>
    private bool m_bIsInited = false;

    /// <summary>
    /// Currently chosen first-level row. It is null until the first MainTableItemOnClick, and
    /// InitScrollView resets it.
    /// </summary>
    private EquipTypeItem m_curMainTableItem = null;

    /// <summary>
    /// Currently chosen second-level row. Most right-side methods dereference it, so they are only
    /// valid after a sub row has been selected.
    /// </summary>
    private EquipSubTableItem m_curSubTableItem = null;

    /// <summary>
    /// Vertical offset that places the sub grid just below its main row in MainTableItemOnClick.
    /// </summary>
    private int m_yOffset = -31;

    /// <summary>
    /// Filtered category list produced by GetLeftTabBtnList when the menu is built.
    /// </summary>
    private List<Tab_EquipCompoundType> m_itemCompoundTypeList;

    private CItemContainer m_backPack;

    /// <summary>
    /// Set by UpdateMaterial when backpack material is below the requirement; CompoundBtnOnClick
    /// refuses to proceed while it is true.
    /// </summary>
    private bool m_bIsMaterialShortage = false;

    /// <summary>
    /// Each name serves both as the resource path under "UIEffect/" and as an effect group name,
    /// which HandleOnDisable removes.
    /// </summary>
    private string COMPOUND_SUCCESS_EFFECT_NAME_1 = "BG_UI_zhuangbeihecheng_01";
    private string COMPOUND_SUCCESS_EFFECT_NAME_2 = "BG_UI_zhuangbeihecheng_02";
    private string COMPOUND_FAIL_EFFECT_NAME_1 = "BG_UI_zhuangbeihechengshibai_01";

    private InlayData m_inlayData;
    #endregion

    /// <summary>
    /// Highest tier that SplitItemId and FillSubGrid will list. The default is 16, replaced in Init
    /// by the Param of client config entry 21 when that entry exists.
    /// </summary>
    private int TopOpenJie = 16;

    private int m_equipPoint;

    /// <summary>
    /// m_targetItemId and m_targetCommonItem describe the item to compound.
    /// EquipPointTableItemOnClick sets them for Normal categories, SubTableItemOnClick for recipe
    /// categories.
    /// </summary>
    private int m_targetItemId;

    private Tab_CommonItem m_targetCommonItem;

    /// <summary>
    /// True when the target's Quality is 6. Gold targets use the material slot, open only three
    /// equipment slots and get a rate of either 100 or 0.
    /// </summary>
    private bool m_bIsGoldEquip;

    private BaseAttr m_mainPlayerAttr;

    /// <summary>
    /// Gold categories appear from this level on. GetUnLockLevel and GetMenuItemIdList both derive
    /// the gold tier levels from it.
    /// </summary>
    private int OPEN_GOLD_EQUIP_LEVEL = 350;

    /// <summary>
    /// Last rate computed by UpdateRate; Continue asks for confirmation whenever it is below 100.
    /// </summary>
    private int m_rate;

    private ScrollviewItemFit m_autoSelect;

    /// <summary>
    /// Minimum player level for the whole panel. Below it, Init hides everything and shows a tip;
    /// Normal tier unlock levels count up from here in steps of 50.
    /// </summary>
    private int FUN_OPEN_LEVEL = 250;

    /// <summary>
    /// Scroll view position captured in Init before any scrolling; CheckExpand uses it as the base
    /// for spring scrolling.
    /// </summary>
    private UnityEngine.Vector3 m_orgScrollViewPos;

    #region the method of BaseGameUI ,override

    /// <summary>
    /// Calls HandleOnEnable once with this panel's own root name, so the compound-result and
    /// material handlers are registered at creation. The panel enable and disable listeners stay
    /// registered until Dispose.
    /// </summary>
    public override void Awake()
    {
        SetAttributes();

        HandleOnEnable(base.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIPanelEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIPanelDisable, HandleOnDisable);
    }
    #endregion

    #region innner methods
    /// <summary>
    /// Fetches widgets by fixed position from the AttributeList on the root, so the prefab's
    /// m_lstGameObj order must match indices 0 to 29. Entries 28 and 29 are handed to both the
    /// material control and the target control. It also wires the compound, intro and one-key
    /// buttons.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList listComponent = base.rootObj.GetComponent<AttributeList>();

        m_successfulLabel = listComponent.m_lstGameObj[0].GetComponent<UILabel>();
        m_leftItemCtrl_1 = CheckAndAddComp<UIItemCtrl>(listComponent.m_lstGameObj[1], true);

        m_leftItemCtrl_1.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_leftItemCtrl_1.BtnOnClick));

        m_tgtItemCtrl = CheckAndAddComp<UIItemCtrl>(listComponent.m_lstGameObj[2], true);
        m_tgtItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_tgtItemCtrl.BtnOnClick));

        m_leftLock_1 = listComponent.m_lstGameObj[3];
        m_moneyIcon = listComponent.m_lstGameObj[4].GetComponent<UISprite>();
        m_moneyConsumeLabel = listComponent.m_lstGameObj[5].GetComponent<UILabel>();
        m_prfbMainTableItem = listComponent.m_lstGameObj[6];
        m_prfbSubTableItem = listComponent.m_lstGameObj[7];
        m_effectContainer = listComponent.m_lstGameObj[8];
        m_bottomInfoContainer = listComponent.m_lstGameObj[9];
        m_compoundPanel = listComponent.m_lstGameObj[10];
        m_emptyPanel = listComponent.m_lstGameObj[11];
        m_selectEquipPointPanel = listComponent.m_lstGameObj[12];
        m_selectEquipListPanel = listComponent.m_lstGameObj[13];
        m_prfbEquipPointTableItem = listComponent.m_lstGameObj[14];
        m_equipPointScrollView = listComponent.m_lstGameObj[15].GetComponent<UIScrollView>();
        m_equipPointGrid = listComponent.m_lstGameObj[16].GetComponent<UIGrid>();
        m_equipItemInfo_1 = CheckAndAddComp<EquipItemInfo>(listComponent.m_lstGameObj[17], true);
        m_equipItemInfo_2 = CheckAndAddComp<EquipItemInfo>(listComponent.m_lstGameObj[18], true);
        m_equipItemInfo_3 = CheckAndAddComp<EquipItemInfo>(listComponent.m_lstGameObj[19], true);
        m_equipItemInfo_4 = CheckAndAddComp<EquipItemInfo>(listComponent.m_lstGameObj[20], true);
        m_equipItemInfo_5 = CheckAndAddComp<EquipItemInfo>(listComponent.m_lstGameObj[21], true);
        m_newScrollView = listComponent.m_lstGameObj[22].GetComponent<UIScrollView>();
        m_mainGrid = listComponent.m_lstGameObj[23].GetComponent<UIGrid>();
        m_subGrid = listComponent.m_lstGameObj[24].GetComponent<UIGrid>();

        listComponent.m_lstGameObj[25].GetComponent<UIButton>().onClick.Add(new EventDelegate(CompoundBtnOnClick));

        listComponent.m_lstGameObj[26].GetComponent<UIButton>().onClick.Add(new EventDelegate(IntroBtnOnClick));

        listComponent.m_lstGameObj[27].GetComponent<UIButton>().onClick.Add(new EventDelegate(OneKeyBtnOnClick));

        m_leftItemCtrl_1.SetQualityEffect(listComponent.m_lstGameObj[28]);
        m_leftItemCtrl_1.SetItemTitle(listComponent.m_lstGameObj[29]);

        m_tgtItemCtrl.SetQualityEffect(listComponent.m_lstGameObj[28]);
        m_tgtItemCtrl.SetItemTitle(listComponent.m_lstGameObj[29]);

        CheckAndAddComp<SelectEquipListPanel>(m_selectEquipListPanel, true);
        CheckAndAddComp<EquipTypeItem>(m_prfbMainTableItem, true);
        CheckAndAddComp<EquipSubTableItem>(m_prfbSubTableItem, true);
        CheckAndAddComp<EquipPointTableItem>(m_prfbEquipPointTableItem, true);

    }

    /// <summary>
    /// Gives all five slots a back reference to this panel and routes their clicks to
    /// EquipItemInfoOnClick. Assigning onClick with = replaces any earlier handler rather than
    /// adding one; Init calls this only in its one-time block.
    /// </summary>
    private void BindEvents()
    {
        m_equipItemInfo_1.m_parentPanel = m_equipItemInfo_2.m_parentPanel = m_equipItemInfo_3.m_parentPanel = m_equipItemInfo_4.m_parentPanel = m_equipItemInfo_5.m_parentPanel = this;

        UIEventListener.Get(m_equipItemInfo_1.rootObj).onClick = EquipItemInfoOnClick;
        UIEventListener.Get(m_equipItemInfo_2.rootObj).onClick = EquipItemInfoOnClick;
        UIEventListener.Get(m_equipItemInfo_3.rootObj).onClick = EquipItemInfoOnClick;
        UIEventListener.Get(m_equipItemInfo_4.rootObj).onClick = EquipItemInfoOnClick;
        UIEventListener.Get(m_equipItemInfo_5.rootObj).onClick = EquipItemInfoOnClick;
    }

    /// <summary>
    /// Opens the equipment picker for the clicked slot unless that slot is in the Lock state; a
    /// locked slot only plays the click sound.
    /// </summary>
    private void EquipItemInfoOnClick(GameObject vGo)
    {
        if (null == vGo)
        {
            return;
        }

        EquipItemInfo vTgtInfo = CheckAndAddComp<EquipItemInfo>(vGo, true);

        if (null == vTgtInfo)
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        if (vTgtInfo.GetState() != EquipItemInfo.EState.Lock)
        {
            // The pop animation starts before Init hands the picker this panel and the chosen
            // slot.
            UIAnimationUtil.AddPopUIAnimation(UIManager.PopType.WindowPopExtend, m_selectEquipListPanel.gameObject);
            CheckAndAddComp<SelectEquipListPanel>(m_selectEquipListPanel, true).Init(this, vTgtInfo);
        }
    }

    /// <summary>
    /// Compares the item against each slot's m_CItem with == and returns true on the first match,
    /// checking slots 1 to 5 in order.
    /// </summary>
    public bool IsThisEquipInSlot(CItem vCItem)
    {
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

        if (m_equipItemInfo_4.m_CItem == vCItem)
        {
            return true;
        }

        if (m_equipItemInfo_5.m_CItem == vCItem)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 设置右边界面的状态
    /// </summary>
    /// <param name="eState"></param>
    private void SetRightPanelState(ERightPanelState eState)
    {
        // Entering SelectEquipPoint rebuilds the equip point list every time, which needs both
        // m_curMainTableItem and m_curSubTableItem to be set.
        switch (eState)
        {
            case ERightPanelState.Empty:
                {
                    m_emptyPanel.SetActive(true);
                    m_compoundPanel.SetActive(false);
                    m_selectEquipPointPanel.SetActive(false);
                }
                break;
            case ERightPanelState.SelectEquipPoint:
                {
                    m_emptyPanel.SetActive(false);
                    m_compoundPanel.SetActive(false);
                    m_selectEquipPointPanel.SetActive(true);
                    InitEquipPointScrollView();
                }
                break;
            case ERightPanelState.Compound:
                {
                    m_emptyPanel.SetActive(false);
                    m_compoundPanel.SetActive(true);
                    m_selectEquipPointPanel.SetActive(false);

                }
                break;

        }
    }

    /// <summary>
    /// Turns the current category's comma-separated EquipPoint field into one row per equip point.
    /// Existing grid children are reused, and clones are added or destroyed so the count matches.
    /// Each row previews the item that MakeItemId builds from that point, the category and the
    /// selected sub row's PinJie. For example, "3,5,9" with two existing children adds one clone,
    /// giving three rows.
    /// </summary>
    private void InitEquipPointScrollView()
    {
        string[] vEquipPointStr = m_curMainTableItem.m_equipCompoundType.EquipPoint.Split(',');


        int vEquipPointDiffCount = (vEquipPointStr.Length - m_equipPointGrid.transform.childCount);

        GameObject vGo = null;

        EquipPointTableItem vEquipPointItem = null;

        //列表数量不够则往中添加
        if (vEquipPointDiffCount > 0)
        {
            for (int i = 0; i < vEquipPointDiffCount; i++)
            {
                vGo = NGUITools.AddChild(m_equipPointGrid.gameObject, m_prfbEquipPointTableItem);

                vEquipPointItem = CheckAndAddComp<EquipPointTableItem>(vGo, true);

                UIEventListener.Get(vEquipPointItem.rootObj).onClick = EquipPointTableItemOnClick;
            }
        }
        else if (vEquipPointDiffCount < 0)
        {
            // Object.Destroy takes effect after the current frame, so childCount does not shrink
            // during this loop and every extra child is destroyed. The loop below touches only the
            // first vEquipPointStr.Length children.
            for (int i = vEquipPointStr.Length; i < m_equipPointGrid.transform.childCount; i++)
            {
                GameObject.Destroy(m_equipPointGrid.transform.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < vEquipPointStr.Length; i++)
        {
            vGo = m_equipPointGrid.GetChild(i).gameObject;

            vGo.SetActive(true);

            vEquipPointItem = CheckAndAddComp<EquipPointTableItem>(vGo, true);

            // int.Parse throws on an empty or non-numeric entry, for example one left by a
            // trailing comma.
            vEquipPointItem.EquipPoint = int.Parse(vEquipPointStr[i]);

            vEquipPointItem.Selected = false;

            CItem vTmpCItem = new CItem();

            vTmpCItem.ItemId = MakeItemId(vEquipPointItem.EquipPoint, m_curMainTableItem.m_equipCompoundType, m_curSubTableItem.PinJie);

            // SetName below and EquipPointTableItemOnClick use m_commonItem without a null check,
            // so every generated id needs a Tab_CommonItem row.
            vEquipPointItem.m_commonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vTmpCItem.ItemId);

            Tab_EquipAttr  vEquipAttr =  Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(vTmpCItem.ItemId);

            if (vEquipAttr != null)
            {
                // The star count is copied only when an equip attr row exists; otherwise the
                // preview keeps CItem's default.
                vTmpCItem.StartCount = vEquipAttr.StarCount;
            }

            vEquipPointItem.m_itemCtrl.ChangeItem(vTmpCItem);

            vEquipPointItem.m_itemCtrl.SetShowGetWay(false);


            vEquipPointItem.SetName(vEquipPointItem.m_commonItem.Name);
        }

        m_equipPointGrid.Reposition();

        m_equipPointScrollView.ResetPosition();
    }

    /// <summary>
    /// Builds a decimal item id by concatenation: "11", then MenPai and StarNum (one digit each),
    /// then the equip point and PinJie (two digits each, zero-padded), then Quality. For example,
    /// MenPai 3, StarNum 2, point 5, PinJie 10 and Quality 4 give "113205104", which parses to
    /// 113205104. The D formats only set a minimum width, so a value above 9 in a one-digit field
    /// lengthens the string and shifts every later field.
    /// </summary>
    private int MakeItemId(int nEquipPoint, Tab_EquipCompoundType vEquipCompoundType, int nPinJie)
    {
        string vStr = string.Format("11{0:D1}{1:D1}{2:D2}{3:D2}{4:D1}", vEquipCompoundType.MenPai, vEquipCompoundType.StarNum, nEquipPoint, nPinJie, vEquipCompoundType.Quality);

        return int.Parse(vStr);
    }




    /// <summary>
    /// Makes the clicked equip point's item the compound target and switches to the compound view.
    /// SetRightInfo then resets slots, material and rate for that target.
    /// </summary>
    private void EquipPointTableItemOnClick(GameObject vGo)
    {
        if (null == vGo)
        {
            return;
        }

        EquipPointTableItem vEquipPointTableItem = CheckAndAddComp<EquipPointTableItem>(vGo, true);

        m_equipPoint = vEquipPointTableItem.EquipPoint;

        m_targetItemId = vEquipPointTableItem.m_commonItem.Id;
        m_targetCommonItem = vEquipPointTableItem.m_commonItem;

        SetRightPanelState(ERightPanelState.Compound);

        SetRightInfo(m_targetCommonItem);
    }

    /// <summary>
    /// Valid only after Init has stored m_mainPlayerAttr.
    /// </summary>
    private int GetPlayerLevel()
    {
        return m_mainPlayerAttr.Level;
    }
    #endregion

    /// <summary>
    /// Reads the main player's attributes on every call, so the level gate uses the current level.
    /// Below FUN_OPEN_LEVEL, all right-side views and the picker are hidden and a tip names the
    /// required level. The first call at or above that level does the one-time setup: it reads
    /// TopOpenJie from config, binds slot events, shows the empty view, caches the backpack, inlay
    /// data and scroll start position, and then builds the menu.
    /// </summary>
    public void Init()
    {
        m_mainPlayerAttr = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr;

        if (GetPlayerLevel() < FUN_OPEN_LEVEL)
        {
            m_compoundPanel.SetActive(false);

            m_emptyPanel.SetActive(false);

            m_selectEquipListPanel.gameObject.SetActive(false);

            m_selectEquipPointPanel.SetActive(false);

            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1543}", new object[] { GetTipsParam(FUN_OPEN_LEVEL, true) }));

            return;
        }

        if (!m_bIsInited)
        {
            m_bIsInited = true;

            Shark.Tab_ClientConfig vClientConfig = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(21);

            if (vClientConfig != null)
            {
                TopOpenJie = vClientConfig.Param;
            }

            BindEvents();

            //右边为空界面
            SetRightPanelState(ERightPanelState.Empty);

            m_bIsMaterialShortage = false;

            m_bottomInfoContainer.SetActive(false);

            m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;

            m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;

            // Must be captured before InitScrollView or any spring scroll moves the view, because
            // CheckExpand offsets from it.
            m_orgScrollViewPos = m_newScrollView.transform.localPosition;

            InitScrollView();
        }
    }

    /// <summary>
    /// Linear scan of RequireIDList; returns true when nItemId appears anywhere in it.
    /// </summary>
    private bool IsMaterialMatch(Tab_ItemCompoundBase vItemCompoundBase, int nItemId)
    {
        for (int i = 0; i < vItemCompoundBase.RequireIDList.Count; i++)
        {
            if (vItemCompoundBase.RequireIDList[i] == nItemId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 左边表列表
    /// </summary>
    /// <returns></returns>
    private List<Tab_EquipCompoundType> GetLeftTabBtnList()
    {
        // Lists every equip compound type in the table's enumeration order. Quality 6 (gold) types
        // are skipped while the player is below OPEN_GOLD_EQUIP_LEVEL.
        List<Tab_EquipCompoundType> vList = new List<Tab_EquipCompoundType>();

        foreach (var item in Shark.DataInstance<Shark.Tab_EquipCompoundType>.Instance.GetData())
        {
            if (item.Value.Quality == 6 && GetPlayerLevel() < OPEN_GOLD_EQUIP_LEVEL)
            {
                continue;
            }

            vList.Add(item.Value);
        }

        return vList;
    }

    /// <summary>
    /// 获取11一级页面的子项数量
    /// </summary>
    /// <param name="vType"></param>
    /// <returns></returns>
    private int GetSubItemCount(Tab_EquipCompoundType vType)
    {
        // Returns a fixed 3 for any vType. The Tab_ItemCompoundType overload further down is the
        // one that counts entries.
        return 3;
    }

    /// <summary>
    /// Clears the flag that CheckExpand sets, whenever the user starts dragging the main scroll
    /// view.
    /// </summary>
    private void onDragStart()
    {
        m_isAutoScrolled = false;
    }

    /// <summary>
    /// Builds the first-level rows in two passes sharing one running index. The first pass adds a
    /// Normal row for each entry from GetLeftTabBtnList. The second adds a row for each item
    /// compound type on page 6 or 7 that has at least one recipe visible at the player's level,
    /// tagged TaiGuWeapond for page 6 and Ring otherwise. Each row's name and Index equal its
    /// position, which CheckExpand and ShiftMainDiamondTypeItemPosit use to map rows to grid
    /// children.
    /// </summary>
    private void InitScrollView()
    {
        m_curMainTableItem = null;
        m_curSubTableItem = null;

        m_itemCompoundTypeList = GetLeftTabBtnList();
        int vLen = m_itemCompoundTypeList.Count;

        // Init calls this method only inside its one-time block, so the drag handler is added
        // once.
        m_newScrollView.onDragStarted += onDragStart;

        StringBuilder vLogBuild = new StringBuilder();



        GameObject vGo;
        EquipTypeItem vEquipTypeItem;
        Tab_EquipCompoundType vEquipCompoundType;

        int nIndex = 0;

        for (int i = 0; i < vLen; i++)
        {
            vEquipCompoundType = m_itemCompoundTypeList[i];

            vGo = NGUITools.AddChild(m_mainGrid.gameObject, m_prfbMainTableItem);
            vGo.SetActive(true);

            vGo.name = nIndex.ToString();

            vEquipTypeItem = CheckAndAddComp<EquipTypeItem>(vGo, true);
            vEquipTypeItem.Index = nIndex;
            vEquipTypeItem.Selected = false;
            vEquipTypeItem.IsSingle = false;

            if (vEquipTypeItem.IsSingle)
            {
                vEquipTypeItem.m_arrow.SetActive(false);
            }

            vEquipTypeItem.m_equipType = EquipTypeItem.EEquipType.Normal;

            vEquipTypeItem.m_equipCompoundType = vEquipCompoundType;

            vEquipTypeItem.SetName(vEquipCompoundType.Name);

            UIEventListener.Get(vGo).onClick = MainTableItemOnClick;

            nIndex = nIndex + 1;
        }

        Tab_ItemCompoundType vItemCompoundType;
        List<int> vList;

        foreach (var item in Shark.DataInstance<Shark.Tab_ItemCompoundType>.Instance.GetData())
        {
            // Only pages 6 and 7 of the item compound table become rows in this panel.
            if (item.Value.Page != 6 && item.Value.Page != 7)
            {
                continue;
            }

            vItemCompoundType = item.Value;

            // Passing false keeps only recipes the player can already see, so a category whose
            // every recipe is above the player's level gets no row.
            vList = GetUnNormalItemList(vItemCompoundType, false);


            if (vList == null)
            {
                continue;
            }

            if (vList.Count == 0)
            {
                continue;
            }



            vGo = NGUITools.AddChild(m_mainGrid.gameObject, m_prfbMainTableItem);
            vGo.SetActive(true);

            vGo.name = nIndex.ToString();

            vEquipTypeItem = CheckAndAddComp<EquipTypeItem>(vGo, true);
            vEquipTypeItem.Index = nIndex;
            vEquipTypeItem.Selected = false;
            vEquipTypeItem.IsSingle = vList.Count == 0 ? true : false;

            if (vEquipTypeItem.IsSingle)
            {
                vEquipTypeItem.m_arrow.SetActive(false);
            }

            if (item.Value.Page == 6)
            {
                vEquipTypeItem.m_equipType = EquipTypeItem.EEquipType.TaiGuWeapond;
            }
            else
            {
                vEquipTypeItem.m_equipType = EquipTypeItem.EEquipType.Ring;
            }

            vEquipTypeItem.m_itemCompoundType = vItemCompoundType;

            vEquipTypeItem.SetName(vItemCompoundType.Name);

            UIEventListener.Get(vGo).onClick = MainTableItemOnClick;

            nIndex = nIndex + 1;
        }
    }







    /// <summary>
    /// Counts CompoundIDList entries other than -1 and returns 0 for a null type; for example,
    /// [101, 102, -1] gives 2.
    /// </summary>
    private Int32 GetSubItemCount(Tab_ItemCompoundType vItemCompoundType)
    {
        if (null == vItemCompoundType)
        {
            return 0;
        }

        Int32 nRet = 0;

        for (int i = 0; i < vItemCompoundType.CompoundIDList.Count; i++)
        {
            if (vItemCompoundType.CompoundIDList[i] != -1)
            {
                nRet++;
            }
        }

        return nRet;
    }

    /// <summary>
    /// Handles three cases. Clicking the selected, expanded row collapses its sub grid. Clicking
    /// the current row while it is collapsed re-expands the existing sub rows without rebuilding
    /// them. Clicking any other row deselects the old one and builds a fresh sub grid under the new
    /// row, which also auto-selects its first sub row.
    /// </summary>
    private void MainTableItemOnClick(GameObject vGo)
    {
        if (null == vGo)
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        if (null != m_curMainTableItem && m_curMainTableItem.Selected && m_curMainTableItem.rootObj == vGo && !m_curMainTableItem.IsSingle)
        {
            m_curMainTableItem.Selected = false;

            m_subGrid.gameObject.SetActive(false);



            // Reposition restores even spacing, undoing the downward shift applied to later rows
            // when the sub grid was expanded.
            m_mainGrid.Reposition();
        }
        else if (null != m_curMainTableItem && m_curMainTableItem.rootObj == vGo && !m_curMainTableItem.IsSingle)
        {
            m_curMainTableItem.Selected = true;

            m_subGrid.gameObject.SetActive(true);

            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);

            CheckExpand();
        }
        else
        { 
            if (null != m_curMainTableItem)
            {
                m_curMainTableItem.Selected = false;
                if (!m_curMainTableItem.IsSingle)
                {
                    m_subGrid.gameObject.SetActive(false);
                }
            }

            m_curMainTableItem = CheckAndAddComp<EquipTypeItem>(vGo, true);
            m_curMainTableItem.Selected = true;

            m_mainGrid.Reposition();

            

            if (!m_curMainTableItem.IsSingle)
            {
                m_subGrid.gameObject.SetActive(true);

                // Places the sub grid m_yOffset units below the new row, using the row's position
                // after the Reposition above.
                m_subGrid.transform.localPosition = m_curMainTableItem.rootTransform.localPosition + new Vector3(0, m_yOffset);

                List<int> lstItemId = GetMenuItemIdList(m_curMainTableItem);

                FillSubGrid(m_curMainTableItem, lstItemId, true);

                CheckExpand();
            }
        }
    }

    /// <summary>
    /// Number of rows CheckExpand last scrolled past.
    /// </summary>
    int m_scrollIndex = 0;

    /// <summary>
    /// Set by CheckExpand when it starts a spring scroll; cleared by onDragStart.
    /// </summary>
    bool m_isAutoScrolled = false;

    /// <summary>
    /// Scrolls rows at Index 4 or higher into view by springing to the start position plus (Index -
    /// 2) row heights. For example, Index 5 with cellHeight 60 scrolls by 3 rows, which is 180
    /// units. Rows 0 to 3 do not scroll.
    /// </summary>
    private void CheckExpand()
    {
        if (m_curMainTableItem == null)
            return;

        if (m_curMainTableItem.Index >= 4)
        {
            m_scrollIndex = (m_curMainTableItem.Index - 3) + 1;

            m_isAutoScrolled = true;

            SpringPanel.Begin(m_newScrollView.gameObject, m_orgScrollViewPos + new Vector3(0, m_scrollIndex * m_mainGrid.cellHeight), 5f);
        }       
    }

    /// <summary>
    /// Converts the current row's index into its position among the rows visible in the clipped
    /// panel: ((Index + 1) × cellHeight − |clipOffset.y|) ÷ cellHeight, truncated, minus 1. For
    /// example, Index 5, cellHeight 60 and clip offset −120 give (360 − 120) / 60 − 1 = 3.
    /// </summary>
    private int GetCurMainTypeInPanelIndex()
    {
        float vClipY = Mathf.Abs(m_newScrollView.panel.clipOffset.y);

        int vIndex = ((int)(((m_curMainTableItem.Index + 1) * m_mainGrid.cellHeight - vClipY) / m_mainGrid.cellHeight)) - 1;

        return vIndex;
    }

    /// <summary>
    /// 转移主菜单项的位置
    /// </summary>
    /// <param name="vTypeItem"></param>
    /// <param name="bExpand"></param>
    private void ShiftMainDiamondTypeItemPosit(EquipTypeItem vTypeItem, bool bExpand)
    {

        // Repositions both grids first. When expanding, it then moves every main row after the
        // current one down by the sub grid's height plus one unit, so the sub rows fit in between.
        // For example, four sub rows with cellHeight 50 push the later rows down by 201 units.
        m_subGrid.Reposition();
        m_mainGrid.Reposition();

        if (bExpand)
        {
            int vDefineOrder = 1;

            for (int i = m_curMainTableItem.Index + 1; i < m_mainGrid.transform.childCount; i++)
            {
                m_mainGrid.transform.GetChild(i).localPosition += new Vector3(0, -1 * m_subGrid.transform.childCount * m_subGrid.cellHeight - vDefineOrder);
            }
        }
    }

    /// <summary>
    /// 获取非11一级菜单的 二级菜单列表
    /// bIsAll 如果为true此时包含等级不够的子项 没有则返回 
    /// </summary>
    /// <param name="vItemCompoundType"></param>
    private List<int> GetUnNormalItemList(Tab_ItemCompoundType vItemCompoundType, bool bIsAll)
    {
        // Looks up the Tab_ItemCompoundBase row for each CompoundIDList id and keeps only ids that
        // have a row. With bIsAll false it also drops recipes whose LevelVisible is above the
        // player's level. The order follows CompoundIDList, and the result is never null.
        List<int> vRetList = new List<int>();

        Tab_ItemCompoundBase vItemCompoundBase;

        int vTmpId;



        for (int i = 0; i < vItemCompoundType.CompoundIDList.Count; i++)
        {
            vTmpId = vItemCompoundType.CompoundIDList[i];




            vItemCompoundBase = Shark.DataInstance<Shark.Tab_ItemCompoundBase>.Instance.GetDataById(vTmpId);



            if (bIsAll)
            {
                if (vItemCompoundBase != null)
                {
                    vRetList.Add(vTmpId);
                }
            }
            else
            {
                if (vItemCompoundBase != null && GetPlayerLevel() >= vItemCompoundBase.LevelVisible)
                {
                    vRetList.Add(vTmpId);
                }
            }
        }

        return vRetList;
    }

    /// <summary>
    /// 获取11一级菜单的 二级菜单列表
    /// </summary>
    /// <param name="vTypeItem"></param>
    /// <returns></returns>
    private List<int> GetMenuItemIdList(EquipTypeItem vTypeItem)
    {
        // For Normal rows the returned numbers are tiers (PinJie), not item ids. Non-gold
        // categories always get 5, 6 and 7, then one tier from 8 upward per 50 levels above
        // FUN_OPEN_LEVEL. Gold categories get one tier from 9 upward per 50 levels above level
        // 300, but only from OPEN_GOLD_EQUIP_LEVEL on. For example, a level 400 player gets tiers
        // 5 to 10 for a non-gold category and tiers 9 and 10 for a gold one. Non-Normal rows
        // return the visible recipe ids.
        List<int> vRetList = new List<int>();

        if (vTypeItem == null)
        {
            return vRetList;
        }
        //如果是非11装备
        if (vTypeItem.m_equipType != EquipTypeItem.EEquipType.Normal)
        {
            vRetList = GetUnNormalItemList(vTypeItem.m_itemCompoundType, false);

            return vRetList;
        }

        //抛弃阶的概念直接取部位阶 属性值 用于计算生成二级列表
        int nPlayerLevel = GetPlayerLevel();

        if (vTypeItem.m_equipCompoundType.Quality == 6)
        {
            if (nPlayerLevel >= OPEN_GOLD_EQUIP_LEVEL)
            {
                int nMinJie = 9;

                SplitItemId(nPlayerLevel, OPEN_GOLD_EQUIP_LEVEL - 50, nMinJie, vRetList);
            }
        }
        else
        {
            for (int vTmpIndex = 5; vTmpIndex <= 7; vTmpIndex++)
            {
                vRetList.Add(vTmpIndex);
            }

            int vMinJie = 8;

            SplitItemId(nPlayerLevel, FUN_OPEN_LEVEL, vMinJie, vRetList);
        }

        return vRetList;
    }

    /// <summary>
    /// Appends (nLevel − nStartLevel) / 50 consecutive tiers starting at nMinJie, stopping early
    /// once TopOpenJie has been added. Integer division truncates toward zero, so any level below
    /// nStartLevel + 50 adds nothing. For example, level 380, start 250 and minimum 8 give 130 / 50
    /// = 2 tiers: 8 and 9.
    /// </summary>
    private void SplitItemId(int nLevel, int nStartLevel, int nMinJie, List<int> lstRet)
    {
        int vCount = (nLevel - nStartLevel) / 50;

        for (int j = 0; j < vCount; j++)
        {
            lstRet.Add(nMinJie);

            // The check comes after the add, so TopOpenJie itself is included; with the default
            // 16, a list never goes past tier 16.
            if (nMinJie >= TopOpenJie)
                break;

            nMinJie++;


        }
    }

    //不是正青白玉的初始化
    private void InitUnNormalSubGridItem(GameObject vGo, int nIndex, bool bAbountToUnlock, Tab_ItemCompoundBase vItemCompoundBase, Tab_CommonItem vCom, EquipTypeItem.EEquipType equipType)
    {
        // Sets up a recipe row for a TaiGuWeapond or Ring category. A locked row gets its unlock
        // text from CommonInitLevelItem using the recipe's LevelVisible, and every row is named
        // from the recipe.
        vGo.SetActive(true);

        UIEventListener.Get(vGo).onClick = SubTableItemOnClick;

        EquipSubTableItem subTableItem = CheckAndAddComp<EquipSubTableItem>(vGo, true);
        subTableItem.Selected = false;
        subTableItem.Index = nIndex;

        subTableItem.IsAboutToUnLock = bAbountToUnlock;

        subTableItem.m_commonItem = vCom;
        subTableItem.m_itemCompoundBase = vItemCompoundBase;
        subTableItem.m_equipType = equipType;

        if (bAbountToUnlock)
        {
            CommonInitLevelItem(subTableItem, vItemCompoundBase.LevelVisible);
        }

        subTableItem.SetName(vItemCompoundBase.Name);
    }


    /// <summary>
    /// 转移子菜单的位置使之不遮挡其它项
    /// 如果为true 则 初始化子项之后 点击自动点击第一个主项
    /// </summary>
    /// <param name="vMainEquipTypeItem"></param>
    /// <param name="lstItemId"></param>
    private void FillSubGrid(EquipTypeItem vMainEquipTypeItem, List<int> lstItemId, bool bIsMainBtnOnClick)
    {

        // Rebuilds the sub grid for a main row. Normal rows get one row per tier, plus one locked
        // row for the next tier when the last tier is below TopOpenJie. Recipe rows get one row
        // per id that has both a common item and a recipe, plus one locked row taken from the full
        // recipe list. An empty list returns before anything is destroyed, leaving the old sub
        // rows in place.
        if (null == lstItemId || lstItemId.Count == 0)
        {
            return;
        }
        
        NGUITools.DestroyChildren(m_subGrid.transform);

        Tab_CommonItem vCommonItem;
        Tab_ItemCompoundBase vItemCompoundBase;
        GameObject vGo;

        System.Boolean bIsNormalGold = (vMainEquipTypeItem.m_equipType == EquipTypeItem.EEquipType.Normal && vMainEquipTypeItem.m_equipCompoundType.Quality == 6) ? true : false;

        int i = 0;

        if (vMainEquipTypeItem.m_equipType == EquipTypeItem.EEquipType.Normal)
        {
            for (i = 0; i < lstItemId.Count; i++)
            {

                vGo = NGUITools.AddChild(m_subGrid.gameObject, m_prfbSubTableItem);

                InitNormalSubGridItem(vGo, lstItemId, i, false, bIsNormalGold);
            }

            //处理下一个可解锁项
            if (lstItemId[lstItemId.Count - 1] < TopOpenJie)
            {
                vGo = NGUITools.AddChild(m_subGrid.gameObject, m_prfbSubTableItem);

                InitNormalSubGridItem(vGo, lstItemId, i, true, bIsNormalGold);
            }
        }
        else
        {
            //已解锁
            for (i = 0; i < lstItemId.Count; i++)
            {
                vCommonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(lstItemId[i]);
                vItemCompoundBase = Shark.DataInstance<Shark.Tab_ItemCompoundBase>.Instance.GetDataById(lstItemId[i]);

                // Skipped ids still advance i, so after the loop i equals lstItemId.Count however
                // many ids were skipped.
                if (vCommonItem == null || vItemCompoundBase == null)
                {
                    continue;
                }

                vGo = NGUITools.AddChild(m_subGrid.gameObject, m_prfbSubTableItem);

                InitUnNormalSubGridItem(vGo, i, false, vItemCompoundBase, vCommonItem, vMainEquipTypeItem.m_equipType);
            }

            //"可解锁"
            List<int> vAllList = GetUnNormalItemList(vMainEquipTypeItem.m_itemCompoundType, true);

            // Takes the entry of the full list at index i, the position equal to the visible
            // count; nothing is added when the full list is no longer than that.
            if (i < vAllList.Count)
            {
                vCommonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vAllList[i]);
                vItemCompoundBase = Shark.DataInstance<Shark.Tab_ItemCompoundBase>.Instance.GetDataById(vAllList[i]);

                if (vCommonItem != null && vItemCompoundBase != null)
                {
                    vGo = NGUITools.AddChild(m_subGrid.gameObject, m_prfbSubTableItem);

                    InitUnNormalSubGridItem(vGo, i, true, vItemCompoundBase, vCommonItem, vMainEquipTypeItem.m_equipType);
                }
            }

        }

        m_subGrid.Reposition();

        // Auto-selects the first sub row, which refreshes the right side for it.
        if (bIsMainBtnOnClick && m_subGrid.transform.childCount > 0)
        {
            SubTableItemOnClick(m_subGrid.transform.GetChild(0).gameObject);
        }

        // Pushes the later main rows down to make room, but only while the main row is still
        // selected.
        if (m_curMainTableItem.Selected)
        {
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);
        }
    }

    /// <summary>
    /// Returns the level at which a tier unlocks. Gold: 350 + (tier − 9) × 50, so tier 11 unlocks
    /// at 450. Others: 250 + (tier − 7) × 50, so tier 8 unlocks at 300 and tier 11 also at 450.
    /// These levels match SplitItemId, which first lists tier 11 at level 450 in both cases.
    /// </summary>
    private int GetUnLockLevel(int nPinJie, bool bIsNormalGold)
    {
        if (bIsNormalGold)
        {
            return OPEN_GOLD_EQUIP_LEVEL + (nPinJie - 9) * 50;
        }
        else
        {
            return FUN_OPEN_LEVEL + (nPinJie - 8 + 1) * 50;
        }
    }

    /// <summary>
    /// Formats a level for tip text with the hotfix Utils.GetLvlString helper, passing
    /// bIsNeedPrefix straight through.
    /// </summary>
    private string GetTipsParam(int nLevel, bool bIsNeedPrefix)
    {
        return ixlavo.hotfix.Utils.GetLvlString(nLevel, bIsNeedPrefix);
    }


    //是正青白玉的初始化
    private void InitNormalSubGridItem(GameObject vGo, List<int> lstItemId, int nIndex, bool bAbountToUnlock, bool bIsNormalGold)
    {
        // Sets up a tier row for a Normal category. A locked row takes the tier after the list's
        // last entry and shows that tier's unlock level; an unlocked row takes lstItemId[nIndex].
        // The label joins a dictionary string whose key is offset by the tier with a fixed suffix
        // string.
        if (null == vGo)
        {
            return;
        }

        vGo.SetActive(true);

        UIEventListener.Get(vGo).onClick = SubTableItemOnClick;

        EquipSubTableItem vSubTableItem = CheckAndAddComp<EquipSubTableItem>(vGo, true);
        vSubTableItem.Selected = false;
        vSubTableItem.Index = nIndex;

        vSubTableItem.IsAboutToUnLock = bAbountToUnlock;

        if (bAbountToUnlock)
        {
            vSubTableItem.PinJie = lstItemId[lstItemId.Count - 1] + 1;

            int vUnLockLevel = GetUnLockLevel(vSubTableItem.PinJie, bIsNormalGold);

            CommonInitLevelItem(vSubTableItem, vUnLockLevel);
        }
        else
        {
            vSubTableItem.PinJie = lstItemId[nIndex];
        }

        vSubTableItem.SetName(StrDictionary.GetClientDictionaryString("#{" + (1667064 + vSubTableItem.PinJie - 1) + "}", new object[] { }) + StrDictionary.GetClientDictionaryString("#{1667104}", new object[] { }));
    }



    /// <summary>
    /// 设置子项为 未解锁
    /// </summary>
    /// <param name="vLvlItem"></param>
    private void CommonInitLevelItem(EquipSubTableItem vLvlItem, int nLevel)
    {
        // Gives a sub row its locked look: it swaps the background sprite, raises the name label
        // by 5 units, and shows the lock icon and an unlock-level label. For unlock levels above
        // 370 an extra icon also appears, and the label moves right by half that icon's width. The
        // position shifts add up on each call, so each fresh row must go through this only once.
        vLvlItem.m_unSelectedBg.GetComponent<GrayUISprite>().spriteName = "1_public_BtnC_0";

        vLvlItem.m_unSelectedNameLabel.transform.localPosition += new Vector3(0, 5);

        vLvlItem.m_unlockLevelLabel.gameObject.SetActive(true);

        string nLvlParam = GetTipsParam(nLevel,false);

        vLvlItem.m_unlockLevelLabel.text = StrDictionary.GetClientDictionaryString("#{1561}",new object[]{nLvlParam});

        vLvlItem.m_dianFengIcon.gameObject.SetActive(nLevel > 370);

        if (vLvlItem.m_dianFengIcon.gameObject.activeSelf)
        {
            vLvlItem.m_unlockLevelLabel.transform.localPosition += new Vector3(vLvlItem.m_dianFengIcon.width * 0.5f, 0);
        }

        vLvlItem.m_lockIcon.SetActive(true);
    }


    /// <summary>
    /// Only marks the new row as selected; SubTableItemOnClick deselects the previous one
    /// beforehand.
    /// </summary>
    private void SetSubSelctedItem(GameObject vGo)
    {
        m_curSubTableItem = CheckAndAddComp<EquipSubTableItem>(vGo, true);
        m_curSubTableItem.Selected = true;
    }

    /// <summary>
    /// 如果是泰古法宝则处理 2星3星且星对应的品质处理 
    /// </summary>
    private void ClearRightEquipInfo(bool bIsGold)
    {

        // Sets how many of the five slots open for the current target. Normal targets open three,
        // plus slots 4 and 5 unless bIsGold. TaiGuWeapond targets open three for a quality 5
        // two-star target and two otherwise; other types open three for a quality 4 two-star
        // target and one otherwise. A non-Normal target without an equip attr row leaves the slots
        // unchanged. These counts match the thresholds in UpdateRate and CompoundBtnOnClick.
        if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
        {
            m_equipItemInfo_1.SetSate(EquipItemInfo.EState.Empty);
            m_equipItemInfo_2.SetSate(EquipItemInfo.EState.Empty);
            m_equipItemInfo_3.SetSate(EquipItemInfo.EState.Empty);

            if (bIsGold)
            {
                m_equipItemInfo_4.SetSate(EquipItemInfo.EState.Lock);
                m_equipItemInfo_5.SetSate(EquipItemInfo.EState.Lock);
            }
            else
            {
                m_equipItemInfo_4.SetSate(EquipItemInfo.EState.Empty);
                m_equipItemInfo_5.SetSate(EquipItemInfo.EState.Empty);
            }
        }
        else
        {
            Tab_EquipAttr vEquipAttr = Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(m_targetItemId);

            if (vEquipAttr == null)
            {
                return;
            }

            //处理泰古法宝的装备位店摆放情况
            if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.TaiGuWeapond)
            {
                if (m_targetCommonItem.Quality == 5 && vEquipAttr.StarCount == 2)
                {
                    m_equipItemInfo_1.SetSate(EquipItemInfo.EState.Empty);
                    m_equipItemInfo_2.SetSate(EquipItemInfo.EState.Empty);
                    m_equipItemInfo_3.SetSate(EquipItemInfo.EState.Empty);

                    m_equipItemInfo_4.SetSate(EquipItemInfo.EState.Lock);
                    m_equipItemInfo_5.SetSate(EquipItemInfo.EState.Lock);
                }
                else
                {
                    m_equipItemInfo_1.SetSate(EquipItemInfo.EState.Empty);
                    m_equipItemInfo_2.SetSate(EquipItemInfo.EState.Empty);

                    m_equipItemInfo_3.SetSate(EquipItemInfo.EState.Lock);
                    m_equipItemInfo_4.SetSate(EquipItemInfo.EState.Lock);
                    m_equipItemInfo_5.SetSate(EquipItemInfo.EState.Lock);
                }
            }
            else//处理偏其他白玉的装备位摆放情况
            {
                if (m_targetCommonItem.Quality == 4 && vEquipAttr.StarCount == 2)
                {
                    m_equipItemInfo_1.SetSate(EquipItemInfo.EState.Empty);
                    m_equipItemInfo_2.SetSate(EquipItemInfo.EState.Empty);
                    m_equipItemInfo_3.SetSate(EquipItemInfo.EState.Empty);

                    m_equipItemInfo_4.SetSate(EquipItemInfo.EState.Lock);
                    m_equipItemInfo_5.SetSate(EquipItemInfo.EState.Lock);
                }
                else
                {
                    m_equipItemInfo_1.SetSate(EquipItemInfo.EState.Empty);
                    m_equipItemInfo_2.SetSate(EquipItemInfo.EState.Lock);
                    m_equipItemInfo_3.SetSate(EquipItemInfo.EState.Lock);
                    m_equipItemInfo_4.SetSate(EquipItemInfo.EState.Lock);
                    m_equipItemInfo_5.SetSate(EquipItemInfo.EState.Lock);
                }
            }

        }
    }

    /// <summary>
    /// Counts slots whose m_CItem is not null, giving 0 to 5.
    /// </summary>
    private int GetPutInEquipCount()
    {
        int nRet = 0;

        if (m_equipItemInfo_1.m_CItem != null)
        {
            nRet++;
        }

        if (m_equipItemInfo_2.m_CItem != null)
        {
            nRet++;
        }

        if (m_equipItemInfo_3.m_CItem != null)
        {
            nRet++;
        }

        if (m_equipItemInfo_4.m_CItem != null)
        {
            nRet++;
        }

        if (m_equipItemInfo_5.m_CItem != null)
        {
            nRet++;
        }

        return nRet;
    }

    /// <summary>
    /// Recomputes m_rate from the number of filled slots and writes label text, rate and "%" to the
    /// success label. Normal non-gold: fewer than 3 gives 0, 3 gives 70, 4 gives 85 and 5 gives
    /// 100. Normal gold: 3 or more gives 100. Other types need an exact count: 3 in the two-star
    /// case, otherwise 2 for TaiGuWeapond and 1 for the rest. m_rate is zeroed first, so a missing
    /// equip attr row leaves it at 0 and the label unchanged.
    /// </summary>
    public void UpdateRate()
    {
        if (!m_bottomInfoContainer.activeSelf)
        {
            m_bottomInfoContainer.SetActive(true);
        }

        StringBuilder vSb = new StringBuilder();

        int nPutInCount = GetPutInEquipCount();

        vSb.Append(StrDictionary.GetClientDictionaryString("#{1667063}", new object[] { }));//成功率:

        m_rate = 0;

        if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
        {
            if (m_bIsGoldEquip)
            {
                if (nPutInCount >= 3)
                {
                    m_rate = 100;
                }
                else
                {
                    m_rate = 0;
                }
            }
            else
            {
                if (nPutInCount < 3)
                {
                    m_rate = 0;
                }
                else
                {
                    if (nPutInCount == 3)
                    {
                        m_rate = 70;
                    }
                    else if (nPutInCount == 4)
                    {
                        m_rate = 85;
                    }
                    else
                    {
                        m_rate = 100;
                    }
                }
            }


        }
        else
        {
            Tab_EquipAttr vEquipAttr = Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(m_targetCommonItem.Id);

            if (vEquipAttr == null)
            {
                return;
            }

            if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.TaiGuWeapond)
            {
                if (m_targetCommonItem.Quality == 5 && vEquipAttr.StarCount == 2)
                {
                    m_rate = nPutInCount == 3 ? 100 : 0;
                }
                else
                {
                    m_rate = nPutInCount == 2 ? 100 : 0;
                }
            }
            else
            {
                if (m_targetCommonItem.Quality == 4 && vEquipAttr.StarCount == 2)
                {
                    m_rate = nPutInCount == 3 ? 100 : 0;
                }
                else
                {
                    m_rate = nPutInCount == 1 ? 100 : 0;
                }
            }
        }



        vSb.Append(m_rate);

        vSb.Append("%");

        m_successfulLabel.text = vSb.ToString();

        vSb = null;

        // Hides the target preview's bind marker after each refresh.
        if (m_tgtItemCtrl.m_Bind != null)
        {
            m_tgtItemCtrl.m_Bind.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the material amount for Normal targets from parameter collection 1. The target's
    /// JieLvl minus 9 indexes ParamList, so JieLvl 9 uses entry 0 and JieLvl 12 uses entry 3. A
    /// missing collection, or an index outside the list, yields 0.
    /// </summary>
    public static long GetMatialNeedCount(Tab_CommonItem vCommonItem)
    {
        Tab_ParamCollectionPublic vPublic = Shark.DataInstance<Shark.Tab_ParamCollectionPublic>.Instance.GetDataById(1);

        if (vPublic == null)
        {
            return 0;
        }

        int nJie = Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(vCommonItem.Id).JieLvl - 9;

        if (nJie < 0 || nJie >= vPublic.ParamList.Count)
        {
            return 0;
        }
        else
        {
            return vPublic.ParamList[nJie];
        }
    }

    /// <summary>
    /// 不是正青白玉的情况要提升阶级 注意判断泰古法宝的特殊情况 
    /// </summary>
    private void UpdateMaterial()
    {
        // Refreshes the material slot for the current target. Normal targets use a fixed material
        // id with the amount from GetMatialNeedCount; recipes use their first required id and
        // amount. It returns early while the material slot is hidden, and it also runs on
        // UpdateMaterial events while the panel is enabled.
        if (m_targetCommonItem == null)
        {
            return;
        }

        if (!m_leftItemCtrl_1.rootObj.activeSelf)
        {
            return;
        }

        CItem itemInfo1 = null;

        {
            itemInfo1 = new CItem();

            int nMaterialCount = 0;

            int nMaterialNeedCount = 0;

            if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
            {
                itemInfo1.ItemId = 103000501;

                nMaterialNeedCount = (int)GetMatialNeedCount(m_targetCommonItem);
            }
            else
            {
                itemInfo1.ItemId = m_curSubTableItem.m_itemCompoundBase.RequireIDList[0];
                nMaterialNeedCount = m_curSubTableItem.m_itemCompoundBase.RequireNumList[0];
            }

            nMaterialCount = m_backPack.GetItemCountByDataId(itemInfo1.ItemId);

            // Stored at the end, so CompoundBtnOnClick blocks while the owned count is below the
            // need; for example, owning 4 against a need of 5 sets it.
            bool bIsMaterialShortage = (nMaterialCount < nMaterialNeedCount);

            //如果用未绑定材料数足够则设为未绑定
            itemInfo1.BindFlag = !CheckUseUnBindMaterial(itemInfo1.ItemId, nMaterialNeedCount);

            m_leftItemCtrl_1.ChangeItem(itemInfo1);

            m_leftItemCtrl_1.SetShowGetWay(true);

            // Writes owned over needed with the two-colour label helper.
            UIManager.SetItemNumLabelByTowColor(m_leftItemCtrl_1.m_ItemCount, nMaterialCount, nMaterialNeedCount);

            m_bIsMaterialShortage = bIsMaterialShortage;
        }
    }

    /// <summary>
    /// Rebuilds the compound view for a target. Gold and non-Normal targets show the material slot
    /// and refresh it. Normal non-gold targets show the lock instead and clear the shortage flag,
    /// since they use no material. Afterwards the slots are reset, the rate and breathing are
    /// refreshed, and the preview shows one unbound copy of m_targetCommonItem with its table star
    /// count.
    /// </summary>
    private void SetRightInfo(Tab_CommonItem vCommonItem)
    {
        if (null == vCommonItem)
        {
            return;
        }

        // Must be set before ClearRightEquipInfo, UpdateRate and later OneKeyBtnOnClick read it.
        m_bIsGoldEquip = vCommonItem.Quality == 6;

        if (m_bIsGoldEquip || m_curSubTableItem.m_equipType != EquipTypeItem.EEquipType.Normal)
        {
            if (m_leftLock_1.activeSelf)
            {
                m_leftLock_1.SetActive(false);
            }

            if (!m_leftItemCtrl_1.rootObj.activeSelf)
            {
                m_leftItemCtrl_1.rootObj.SetActive(true);
            }


            UpdateMaterial();
        }
        else
        {
            m_bIsMaterialShortage = false;

            if (!m_leftLock_1.activeSelf)
            {
                m_leftLock_1.SetActive(true);
            }

            if (m_leftItemCtrl_1.rootObj.activeSelf)
            {
                m_leftItemCtrl_1.rootObj.SetActive(false);
            }
        }

        ClearRightEquipInfo(m_bIsGoldEquip);

        UpdateRate();

        //呼吸动作要在UpdateRate之后
        SyncAllBreathing();




        CItem itemInfo3 = new CItem();
        itemInfo3.ItemId = m_targetCommonItem.Id;
        itemInfo3.ItemCount = 1;
        itemInfo3.BindFlag = false;

        Tab_EquipAttr vTab_EquipAttr = Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(m_targetCommonItem.Id);

        if (vTab_EquipAttr != null)
        {
            itemInfo3.StartCount = vTab_EquipAttr.StarCount;
        }

        m_tgtItemCtrl.ChangeItem(itemInfo3);
        m_tgtItemCtrl.SetShowGetWay(false);
    }

    /// <summary>
    /// Returns true when unbound stock covers the need. When it does not, returns false if any
    /// bound copies exist and true if there are none at all. For example, a need of 5 with 6
    /// unbound gives true; 2 unbound and 1 bound gives false.
    /// </summary>
    private bool CheckUseUnBindMaterial(int nItemId, int nNeedCount)
    {
        if (m_backPack.GetUnBindItemCountByDataId(nItemId) >= nNeedCount)
        {
            return true;
        }
        else if (m_backPack.GetBindItemCountByDataId(nItemId) > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 子项表选中 设置为选中状态 注意判断泰古法宝的情况
    /// </summary>
    /// <param name="vGo"></param>
    private void SubTableItemOnClick(GameObject vGo)
    {
        // A locked row only shows a tip with its unlock level (GetUnLockLevel for Normal tiers,
        // LevelVisible for recipes) and changes nothing. Clicking the row that is already selected
        // also does nothing. Otherwise the old row is deselected and the new one selected; Normal
        // rows then open the equip point list, while recipe rows become the target directly.
        if (null == vGo)
        {
            return;
        }

        EquipSubTableItem vSubTableItem = CheckAndAddComp<EquipSubTableItem>(vGo, true);

        if (vSubTableItem == null)
        {
            return;
        }

        //如果存在未解锁飘字提示
        if (vSubTableItem.IsAboutToUnLock)
        {
            int nLevel = 0;

            if (vSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
            {
                nLevel = GetUnLockLevel(vSubTableItem.PinJie, vSubTableItem.m_isNormalGold);
            }
            else
            {
                nLevel = vSubTableItem.m_itemCompoundBase.LevelVisible;
            }

            string vParam = GetTipsParam(nLevel,true);

            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1562}", new object[] { vParam }));

            return;
        }

        if (null != m_curSubTableItem && m_curSubTableItem.Selected && m_curSubTableItem.rootObj == vGo)
        {
            return;
        }

        if (m_curSubTableItem != null && m_curSubTableItem.Selected)
        {
            m_curSubTableItem.Selected = false;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        SetSubSelctedItem(vGo);



        if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
        {
            // The equip point list reads m_curSubTableItem.PinJie, so the selection has to be set
            // before this call.
            SetRightPanelState(ERightPanelState.SelectEquipPoint);
        }
        else
        {
            m_targetItemId = vSubTableItem.m_commonItem.Id;
            m_targetCommonItem = vSubTableItem.m_commonItem;

            SetRightPanelState(ERightPanelState.Compound);

            SetRightInfo(m_targetCommonItem);
        }


    }

    #region buttons onclick

    /// <summary>
    /// Checks in order that a target exists, that material is sufficient and that enough slots are
    /// filled, showing a tip at the first failure. A non-Normal target without an equip attr row
    /// returns silently. The required counts match ClearRightEquipInfo: 3 for Normal, 3 or 2 for
    /// TaiGuWeapond, 3 or 1 for other types. When every check passes it calls Continue, which may
    /// still ask for confirmation.
    /// </summary>
    public void CompoundBtnOnClick()
    {
        if (m_targetCommonItem == null)
        {
            MessageTipManager.ShowTips(1542, new object[] { });
            return;
        }

        if (m_bIsMaterialShortage)
        {
            MessageTipManager.ShowTips(1539, new object[] { });
            return;
        }

        //装备位上的装备数满足条件
        int nEquipLimiteCount = 0;

        //正青白玉
        if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
        {
            nEquipLimiteCount = 3;
        }
        else//其他白玉
        {
            Tab_EquipAttr vEquipAttr = Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(m_targetCommonItem.Id);

            if (vEquipAttr == null)
            {
                return;
            }

            //泰古法宝
            if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.TaiGuWeapond)
            {
                if (m_targetCommonItem.Quality == 5 && vEquipAttr.StarCount == 2)
                {
                    nEquipLimiteCount = 3;
                }
                else
                {
                    nEquipLimiteCount = 2;
                }
            }
            else//其他白玉
            {
                if (m_targetCommonItem.Quality == 4 && vEquipAttr.StarCount == 2)
                {
                    nEquipLimiteCount = 3;
                }
                else
                {
                    nEquipLimiteCount = 1;
                }
            }
        }

        if (GetPutInEquipCount() < nEquipLimiteCount)
        {
            MessageTipManager.ShowTips(1539, new object[] { });
        }
        else
        {
            Continue();
        }
    }

    /// <summary>
    ///  实际确定合成按钮点击方法
    /// </summary>
    private void ConfirmCompound()
    {
        // Sends the target id, whether this is a Normal equipment compound, and the GUIDs of the
        // filled slots in slot order. Slots 4 and 5 are included only for Normal non-gold targets,
        // the only case in which ClearRightEquipInfo opens them.
        CG_NewCompound_Ask itemNewCompoundAsk = new CG_NewCompound_Ask();

        itemNewCompoundAsk.ItemId = m_targetCommonItem.Id;

        itemNewCompoundAsk.IsEquipCompound = m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal ? true : false;


        if (m_equipItemInfo_1.m_CItem != null)
        {
            itemNewCompoundAsk.MaterialEquip.Add(m_equipItemInfo_1.m_CItem.ItemGuid);
        }

        if (m_equipItemInfo_2.m_CItem != null)
        {
            itemNewCompoundAsk.MaterialEquip.Add(m_equipItemInfo_2.m_CItem.ItemGuid);
        }

        if (m_equipItemInfo_3.m_CItem != null)
        {
            itemNewCompoundAsk.MaterialEquip.Add(m_equipItemInfo_3.m_CItem.ItemGuid);
        }

        if (!m_bIsGoldEquip && m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
        {
            if (m_equipItemInfo_4.m_CItem != null)
            {
                itemNewCompoundAsk.MaterialEquip.Add(m_equipItemInfo_4.m_CItem.ItemGuid);
            }

            if (m_equipItemInfo_5.m_CItem != null)
            {
                itemNewCompoundAsk.MaterialEquip.Add(m_equipItemInfo_5.m_CItem.ItemGuid);
            }
        }


        Shark.NetworkSystem.Instance.SendMessage(itemNewCompoundAsk);
    }

    /// <summary>
    /// Returns true when any slot holds an item with BindFlag set; each nested check passes only
    /// for an empty slot or an unbound item.
    /// </summary>
    private bool IsRightEquipHasBindEquip()
    {
        if (m_equipItemInfo_1.m_CItem == null || !m_equipItemInfo_1.m_CItem.BindFlag)
        {
            if (m_equipItemInfo_2.m_CItem == null || !m_equipItemInfo_2.m_CItem.BindFlag)
            {
                if (m_equipItemInfo_3.m_CItem == null || !m_equipItemInfo_3.m_CItem.BindFlag)
                {
                    if (m_equipItemInfo_4.m_CItem == null || !m_equipItemInfo_4.m_CItem.BindFlag)
                    {
                        if (m_equipItemInfo_5.m_CItem == null || !m_equipItemInfo_5.m_CItem.BindFlag)
                        {
                            return false;
                        }
                    }
                }


            }
        }

        return true;
    }
    /// <summary>
    /// Below 100 percent, closes any open message box and asks for confirmation with the rate in
    /// the text, calling ConfirmCompound on OK and Cancle on cancel. At 100 percent it sends at
    /// once.
    /// </summary>
    private void Continue()
    {
        if (m_rate < 100)
        {
            string vStr1 = StrDictionary.GetClientDictionaryString("#{1548}",new object[]{m_rate});

            if ((bool)UIManager.GetUIByUIInfo(UIInfo.MessageBox))
            {
                UIManager.CloseUI(UIInfo.MessageBox);
            }

            MessageBoxLogic.OpenOKCancelBox(vStr1, string.Empty, ConfirmCompound, Cancle,
                                            NGUIText.Alignment.Center, -1, -1, StrDictionary.GetClientDictionaryString("#{1667056}", new object[] { }), 
                                            StrDictionary.GetClientDictionaryString("#{1667062}", new object[] { }), null);
        }
        else
        {
            ConfirmCompound();
        }
    }

    /// <summary>
    /// Empty body, so cancelling leaves the slots exactly as they were.
    /// </summary>
    private void Cancle()
    {
        
    }

    /// <summary>
    /// Handles the server reply. SetRightInfo first resets slots, material and rate for the same
    /// target. A success then plays the second success effect for gold results or Normal compounds
    /// and the first otherwise, together with a sound; a failure plays the fail effect. A success
    /// whose result id has no common item row shows no effect.
    /// </summary>
    private void UpdateCompoundResult(GC_NewCompound_Ret vMsg)
    {
        SetRightInfo(m_targetCommonItem);


        if (vMsg.Result)
        {
            Tab_CommonItem vTab_CommonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vMsg.ItemId);

            if (vTab_CommonItem == null)
            {
                return;
            }

            StringBuilder vSb = new StringBuilder();




            if (vTab_CommonItem.Quality == 6 || m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
            {
                vSb.Append("UIEffect/").Append(COMPOUND_SUCCESS_EFFECT_NAME_2);



                EffectManager.Instance.CreateEffect(vSb.ToString(), m_effectContainer, 0, COMPOUND_SUCCESS_EFFECT_NAME_2, 2000);
            }
            else
            {
                vSb.Append("UIEffect/").Append(COMPOUND_SUCCESS_EFFECT_NAME_1);



                EffectManager.Instance.CreateEffect(vSb.ToString(), m_effectContainer, 0, COMPOUND_SUCCESS_EFFECT_NAME_1, 2000);
            }

           

            GameManager.gameManager.SoundManager.PlaySoundEffect(22032, 1.0f);
        }
        else
        {
            StringBuilder vSb = new StringBuilder();

            vSb.Append("UIEffect/").Append(COMPOUND_FAIL_EFFECT_NAME_1);
          

            EffectManager.Instance.CreateEffect(vSb.ToString(), m_effectContainer, 0, COMPOUND_SUCCESS_EFFECT_NAME_1, 2000);
        }


    }


    /// <summary>
    /// Takes candidates from SelectEquipListPanel.GetEquipList and fills empty slots in order:
    /// slots 1 to 3, plus 4 and 5 for Normal non-gold targets. Each slot uses one candidate until
    /// the list runs out, and filled or locked slots are skipped. For example, three candidates
    /// with slot 1 already filled go to slots 2, 3 and 4.
    /// </summary>
    public void OneKeyBtnOnClick()
    {
        List<CItem> vCItemList = SelectEquipListPanel.GetEquipList(this, true);

        if (vCItemList.Count == 0)
        {
            MessageTipManager.ShowTips(1545, new object[] { });

            return;
        }

        int nIndex = 0;

        if (m_bIsGoldEquip || m_curSubTableItem.m_equipType != EquipTypeItem.EEquipType.Normal)
        {
            // This first check needs no bounds test because the list is known to be non-empty
            // here.
            if (m_equipItemInfo_1.GetState() == EquipItemInfo.EState.Empty)
            {
                m_equipItemInfo_1.SetSate(EquipItemInfo.EState.Item, vCItemList[nIndex++]);
            }

            if (nIndex < vCItemList.Count && m_equipItemInfo_2.GetState() == EquipItemInfo.EState.Empty)
            {
                m_equipItemInfo_2.SetSate(EquipItemInfo.EState.Item, vCItemList[nIndex++]);
            }

            if (nIndex < vCItemList.Count && m_equipItemInfo_3.GetState() == EquipItemInfo.EState.Empty)
            {
                m_equipItemInfo_3.SetSate(EquipItemInfo.EState.Item, vCItemList[nIndex++]);
            }
        }
        else
        {
            if (m_equipItemInfo_1.GetState() == EquipItemInfo.EState.Empty)
            {
                m_equipItemInfo_1.SetSate(EquipItemInfo.EState.Item, vCItemList[nIndex++]);
            }

            if (nIndex < vCItemList.Count && m_equipItemInfo_2.GetState() == EquipItemInfo.EState.Empty)
            {
                m_equipItemInfo_2.SetSate(EquipItemInfo.EState.Item, vCItemList[nIndex++]);
            }

            if (nIndex < vCItemList.Count && m_equipItemInfo_3.GetState() == EquipItemInfo.EState.Empty)
            {
                m_equipItemInfo_3.SetSate(EquipItemInfo.EState.Item, vCItemList[nIndex++]);
            }

            if (nIndex < vCItemList.Count && m_equipItemInfo_4.GetState() == EquipItemInfo.EState.Empty)
            {
                m_equipItemInfo_4.SetSate(EquipItemInfo.EState.Item, vCItemList[nIndex++]);
            }

            if (nIndex < vCItemList.Count && m_equipItemInfo_5.GetState() == EquipItemInfo.EState.Empty)
            {
                m_equipItemInfo_5.SetSate(EquipItemInfo.EState.Item, vCItemList[nIndex++]);
            }
        }

        UpdateRate();

        SyncAllBreathing();
    }

    /// <summary>
    /// Shows the recipe's manual text when it has one (StrIdManual not -1); rows without a recipe
    /// or without a manual fall back to SetManualByLogic.
    /// </summary>
    public void IntroBtnOnClick()
    {
        if (m_curSubTableItem.m_itemCompoundBase == null || m_curSubTableItem.m_itemCompoundBase.StrIdManual == -1)
        {
            SetManualByLogic();
            return;
        }

        string vTitle = StrDictionary.GetClientDictionaryString("#{1554}", new object[] { });


        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{" + m_curSubTableItem.m_itemCompoundBase.StrIdManual + "}", new object[] { }), vTitle, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Builds the help text from table data. Normal categories combine a string chosen by MenPai
    /// with the tier: gold passes the GetMatialNeedCount amount and a fixed 3, while others pass 2
    /// for three-star types and the star count otherwise. Recipes describe RequireIDList and
    /// RequireNumList entries 1 and 0, with the text picked by quality and star count. Any missing
    /// row ends the method without showing anything.
    /// </summary>
    public void SetManualByLogic()
    {
        if (null == m_curMainTableItem)
        {
            return;
        }
        
        string vTitle = string.Empty;

        string vContent = string.Empty;
        vTitle = StrDictionary.GetClientDictionaryString("#{1554}", new object[] { });

        if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.Normal)
        {
            Tab_EquipCompoundType vTab_EquipCompoundType = m_curMainTableItem.m_equipCompoundType;

            string vSh = StrDictionary.GetClientDictionaryString("#{" + (1667106 + vTab_EquipCompoundType.MenPai - 1) + "}", new object[] { });

            if (vTab_EquipCompoundType.Quality == 6)
            {
                vContent = StrDictionary.GetClientDictionaryString("#{1555}", new object[] { GetMatialNeedCount(m_targetCommonItem) }) + "\n";

                string vJie = StrDictionary.GetClientDictionaryString("#{1558}", new object[] { });

                vContent += StrDictionary.GetClientDictionaryString("#{1556}", new object[] { vSh, m_curSubTableItem.PinJie, 3 });
                vContent += vJie;
            }
            else
            {
                int nDevidedCount = 0;

                string vJie = "";

                if (vTab_EquipCompoundType.StarNum == 3)
                {
                    nDevidedCount = 2;

                    vJie = StrDictionary.GetClientDictionaryString("#{1558}", new object[] { });
                }
                else
                {
                    nDevidedCount = vTab_EquipCompoundType.StarNum;
                    vJie = StrDictionary.GetClientDictionaryString("#{1559}", new object[] { });
                }


                vContent = StrDictionary.GetClientDictionaryString("#{1557}", new object[] { vSh, m_curSubTableItem.PinJie, nDevidedCount });
                
                vContent = vContent + vJie + "\n";

                vContent += StrDictionary.GetClientDictionaryString("#{1560}", new object[] { });
            }
        }
        else
        {
           

            Tab_EquipAttr vTab_EquipAttr = Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(m_targetItemId);

            // Index 1 is read directly, so every recipe that reaches here needs at least two
            // required ids.
            Tab_CommonItem vColor5Tab_CommonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(m_curSubTableItem.m_itemCompoundBase.RequireIDList[1]);

            Tab_ItemCompoundBase vItemCompoundBase = m_curSubTableItem.m_itemCompoundBase;

            Tab_CommonItem vMatailCommonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(m_curSubTableItem.m_itemCompoundBase.RequireIDList[0]);

            if (vTab_EquipAttr == null || vColor5Tab_CommonItem == null || vItemCompoundBase == null || vMatailCommonItem == null)
            {
                return;
            }


            if (m_curSubTableItem.m_equipType == EquipTypeItem.EEquipType.TaiGuWeapond)
            {

                if (m_targetCommonItem.Quality == 5 && vTab_EquipAttr.StarCount == 2)
                {
                    vContent += StrDictionary.GetClientDictionaryString("#{1567}", new object[]{vItemCompoundBase.RequireNumList[1]});
                    vContent += StrDictionary.GetClientDictionaryString("#{1568}", new object[] { vColor5Tab_CommonItem.Name });
                }
                else
                {
                    vContent += StrDictionary.GetClientDictionaryString("#{1567}", new object[] { vItemCompoundBase.RequireNumList[1] });

                    if (m_targetCommonItem.Quality == 5 && vTab_EquipAttr.StarCount == 3)
                    {
                        vContent += StrDictionary.GetClientDictionaryString("#{1569}", new object[] { vColor5Tab_CommonItem.Name });
                    }
                    else
                    {
                        vContent += StrDictionary.GetClientDictionaryString("#{1570}", new object[] { vColor5Tab_CommonItem.Name });
                    }
                }

                vContent += "\n";

                vContent += StrDictionary.GetClientDictionaryString("#{1571}", new object[] { vItemCompoundBase.RequireNumList[0], vMatailCommonItem.Name });
            }
            else
            {
                if (m_targetCommonItem.Quality == 4 && vTab_EquipAttr.StarCount == 2)
                {
                    vContent += StrDictionary.GetClientDictionaryString("#{1572}", new object[] { vItemCompoundBase.RequireNumList[1], vColor5Tab_CommonItem.Name, vItemCompoundBase.RequireNumList[0], vMatailCommonItem.Name });
                }
                else if (m_targetCommonItem.Quality == 5 && vTab_EquipAttr.StarCount == 2)
                {
                    vContent += StrDictionary.GetClientDictionaryString("#{1573}", new object[] { vItemCompoundBase.RequireNumList[1], vColor5Tab_CommonItem.Name, vItemCompoundBase.RequireNumList[0], vMatailCommonItem.Name });
                }
                else
                {
                    vContent += StrDictionary.GetClientDictionaryString("#{1574}", new object[] { vItemCompoundBase.RequireNumList[1], vColor5Tab_CommonItem.Name, vItemCompoundBase.RequireNumList[0], vMatailCommonItem.Name });
                }
            }
        }

        HelpTipsUI.OpenWaitBox(vContent, vTitle, NGUIText.Alignment.Left);
    }

    #endregion

    #region external access
    /// <summary>
    /// These getters dereference the current selection without null checks, so they throw
    /// NullReferenceException before a row has been chosen.
    /// </summary>
    public Tab_EquipCompoundType GetEquipCompoundType()
    {
        return m_curMainTableItem.m_equipCompoundType;
    }

    public int GetPinJie()
    {
        return m_curSubTableItem.PinJie;
    }

    public EquipTypeItem.EEquipType GetEquipType()
    {

        return m_curSubTableItem.m_equipType;
    }

    public Tab_ItemCompoundBase GetItemCompoundBase()
    {
        return m_curSubTableItem.m_itemCompoundBase;
    }

    #endregion

    /// <summary>
    /// Forwards to each slot's SyncBreathing; SetRightInfo and OneKeyBtnOnClick call it after
    /// UpdateRate.
    /// </summary>
    public void SyncAllBreathing()
    {
        m_equipItemInfo_1.SyncBreathing();
        m_equipItemInfo_2.SyncBreathing();
        m_equipItemInfo_3.SyncBreathing();
        m_equipItemInfo_4.SyncBreathing();
        m_equipItemInfo_5.SyncBreathing();
    }

    /// <summary>
    /// Reacts only when IsEqualObjName accepts the enabled panel's name; it then registers the
    /// compound-result and material-update handlers.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<GC_NewCompound_Ret>(EEventType.GC_NewCompound_Ret, UpdateCompoundResult);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateMaterial, UpdateMaterial);
    }

    /// <summary>
    /// Mirrors HandleOnEnable and also removes any running effects by their group names.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<GC_NewCompound_Ret>(EEventType.GC_NewCompound_Ret, UpdateCompoundResult);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateMaterial, UpdateMaterial);

        EffectManager.Instance.RemoveByGroupName(COMPOUND_SUCCESS_EFFECT_NAME_1);
        EffectManager.Instance.RemoveByGroupName(COMPOUND_SUCCESS_EFFECT_NAME_2);
        EffectManager.Instance.RemoveByGroupName(COMPOUND_FAIL_EFFECT_NAME_1);
    }

    /// <summary>
    /// Unregisters the per-panel handlers through HandleOnDisable, then removes the enable and
    /// disable listeners added in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(base.rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIPanelEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIPanelDisable, HandleOnDisable);
    }

}
