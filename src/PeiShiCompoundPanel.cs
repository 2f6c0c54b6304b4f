/*
 * Runs a two-level compound panel. On the first Init, Tab_PeiShiCompoundType rows are grouped by
 * Page into m_dataDic, and one main tab is built per non-empty page. Clicking a main tab fills the
 * sub grid with that page's types and selects the first one, which lists its compound targets in
 * the point panel. Picking a target shows the required item on the left and a page-specific
 * substitute on the right, with bag counts and tips. The compound button checks bag space and
 * counts, may ask for confirmation, and sends a CG_NewCompound_Ask. Result and item-update
 * handlers live only while this root UI is enabled, and an item id preset in
 * InlayData.CurrentItemId is consumed by Init to pre-select the matching tab, sub type and target.
 */
using Games.Item;
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PeiShiCompoundPanel : ComponentBase
{
    /// <summary>
    /// Mutually exclusive states of the right side; SetRightPanelState activates exactly one of the
    /// empty, point-selection or compound panels for each value.
    /// </summary>
    private enum ERightPanelState
    {
        Empty,
        SelectEquipPoint,
        Compound
    }

    private UIItemCtrl m_tgtItemCtrl;                                    //提升目标的道具
    private UILabel m_tgtDiamondNameLabel;                               //提升目标的道具名称
    private GameObject m_tgtContainer;                                   //提升目标的道具父容器
    private GameObject m_targetMask;                                     //提升目标的遮罩
    private GameObject m_effectContainer;                                //特效父容器
    private GameObject m_compoundBtn;                                    //合成按钮

    //----------------------------------------------
    private UIScrollView m_newScrollView;
    private UIGrid m_mainGrid;
    private UIGrid m_subGrid;
    private GameObject m_prfbPeiShiMainTypeItem;
    private GameObject m_prfbPeiShiSubItem;

    private UIItemCtrl m_leftItemCtrl;
    private GameObject m_leftLock;

    private UIItemCtrl m_rightItemCtrl;
    private GameObject m_rightLock;

    private GameObject m_emptyPanel;
    private GameObject m_compoundPanel;
    private GameObject m_selectPointPanel;

    private GameObject m_prfbPeiShiPointTableItem;
    private UIScrollView m_peiShiPointScrollView;
    private UIGrid m_peiShiPointGrid;

    private UILabel m_compoundTargetTitleLabel;
    private UILabel m_bottomTips1Label;
    private UILabel m_bottomTips2Label;

    //----------------------------------------------
    private CItemContainer m_backPack = null;
    ScrollviewItemFit m_autoSelectItem = null;  //自动选择的子类型
    /// <summary>
    /// Each effect name is used both as the resource name under "UIEffect/" and as the effect group
    /// name, which lets HandleOnDisable remove the effects by group.
    /// </summary>
    private string COMPOUND_EFFECT_NAME = "BG_UI_baoshihecheng_new_01";
    private string BTN_EFFECT_NAME = "BG_UI_jinengshengji_anniu";
    private Vector2 _initPanelClipOffset;
    private Vector3 _scrollViewOrgPosit;
    private bool m_isOnOneCompound = false;
    private bool m_isFromBag = false;
    private InlayData m_inlayData;
    private bool m_isFilled = false;
    private PeiShiMainTypeItem m_curMainTableItem;
    private PeiShiSubTypeItem m_curSubTableItem;
    /// <summary>
    /// Vertical offset from a selected main tab's local position to where the sub grid is placed,
    /// 31 units below it.
    /// </summary>
    private int m_yOffset = -31;
    private Vector3 m_oneCompoundOrgPos;
    private bool m_bIsInited = false;

    /// <summary>
    /// The target fields are set by PeiShiPointTableItemOnClick and read by SetRightInfo,
    /// CheckCondiction and SendCompoundMsg.
    /// </summary>
    private int m_targetItemId;
    private Tab_CommonItem m_targetCommonItem;
    private Tab_PeiShiCompoundBase m_targetPeiShiCompoundBase;
    /// <summary>
    /// Set by CompoundBtnOnClick: true when the left stack alone is short and the substitute item
    /// must make up the rest; ContinueCompound branches on it.
    /// </summary>
    private bool m_isAdditional;

    /// <summary>
    /// Maps page number (1..MAX_PAGE_COUNT) to its sub-type ids and holds only pages with at least
    /// one type. InitScrollView and CheckSelectItem both use its enumeration position as the main
    /// tab index, so the two must walk it the same way.
    /// </summary>
    private Dictionary<int, List<int>> m_dataDic;
    private int MAX_PAGE_COUNT = 2;
    /// <summary>
    /// Item id taken from InlayData.CurrentItemId; DelayToSelect uses it to find the matching
    /// target row.
    /// </summary>
    private int m_useItemId;
    /// <summary>
    /// Tab and sub-row positions found by CheckSelectItem, or -1 when no compound type requires
    /// m_useItemId.
    /// </summary>
    private int m_selectMainIndex;
    private int m_selectSubIndex;
    private List<PeiShiMainTypeItem> m_mainTypeList = null;
    private List<PeiShiSubTypeItem> m_subTypeList = null;
    private List<PeiShiPointTableItem> m_pointList = null;

    //------------------------------------------
    public override void Awake()
    {
        // The order matters. SetAttributes must bind the widgets before m_targetMask is touched.
        // HandleOnEnable is called with the panel's own root name so the result and item handlers
        // are registered right away. The UI_ENABLED/UI_DISABLED subscriptions then add and remove
        // those handlers as this root is shown and hidden, and Dispose undoes both.
        m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;
        m_autoSelectItem = null;
        m_autoSelectItem = null;
        COMPOUND_EFFECT_NAME = "BG_UI_baoshihecheng_new_01";
        BTN_EFFECT_NAME = "BG_UI_jinengshengji_anniu";
        m_isFromBag = false;
        m_yOffset = -31;
        m_bIsInited = false;
        MAX_PAGE_COUNT = 2;
        m_mainTypeList = null;
        m_subTypeList = null;
        m_pointList = null;
        m_isOnOneCompound = false;
        m_isFilled = false;

        m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;

        SetAttributes();

        m_targetMask.SetActive(false);

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ENABLED, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_DISABLED, HandleOnDisable);
    }

    /// <summary>
    /// Binds widgets by fixed position in the root's AttributeList, so indices 0 to 26 must match
    /// the prefab's list order. Entries 25 and 26 are shared quality and title decorations applied
    /// to all three item cells.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attList = rootObj.GetComponent<AttributeList>();
        m_tgtItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[0], true, null);
        // Each item cell's button forwards its click to that cell's own controller.
        m_tgtItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_tgtItemCtrl.BtnOnClick));

        m_tgtDiamondNameLabel = attList.m_lstGameObj[1].GetComponent<UILabel>();
        m_tgtContainer = attList.m_lstGameObj[2];
        m_targetMask = attList.m_lstGameObj[3];
        m_effectContainer = attList.m_lstGameObj[4];
        m_compoundBtn = attList.m_lstGameObj[5];
        m_newScrollView = attList.m_lstGameObj[6].GetComponent<UIScrollView>();
        m_mainGrid = attList.m_lstGameObj[7].GetComponent<UIGrid>();
        m_subGrid = attList.m_lstGameObj[8].GetComponent<UIGrid>();
        m_prfbPeiShiMainTypeItem = attList.m_lstGameObj[9];
        m_prfbPeiShiSubItem = attList.m_lstGameObj[10];

        m_leftItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[11], true, null);
        m_leftItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_leftItemCtrl.BtnOnClick));
        m_leftLock = attList.m_lstGameObj[12];

        m_rightItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[13], true, null);
        m_rightItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_rightItemCtrl.BtnOnClick));
        m_rightLock = attList.m_lstGameObj[14];
        m_emptyPanel = attList.m_lstGameObj[15];
        m_compoundPanel = attList.m_lstGameObj[16];
        m_selectPointPanel = attList.m_lstGameObj[17];
        m_prfbPeiShiPointTableItem = attList.m_lstGameObj[18];
        m_peiShiPointScrollView = attList.m_lstGameObj[19].GetComponent<UIScrollView>();
        m_peiShiPointGrid = attList.m_lstGameObj[20].GetComponent<UIGrid>();
        m_compoundTargetTitleLabel = attList.m_lstGameObj[21].GetComponent<UILabel>();

        m_bottomTips1Label = attList.m_lstGameObj[22].GetComponent<UILabel>();
        m_bottomTips2Label = attList.m_lstGameObj[23].GetComponent<UILabel>();

        //-----添加事件-----
        m_compoundBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(CompoundBtnOnClick));
        attList.m_lstGameObj[24].GetComponent<UIButton>().onClick.Add(new EventDelegate(IntroBtnOnClick));

        //-----格子美化-----------
        m_tgtItemCtrl.SetQualityEffect(attList.m_lstGameObj[25]);
        m_tgtItemCtrl.SetItemTitle(attList.m_lstGameObj[26]);

        m_leftItemCtrl.SetQualityEffect(attList.m_lstGameObj[25]);
        m_leftItemCtrl.SetItemTitle(attList.m_lstGameObj[26]);

        m_rightItemCtrl.SetQualityEffect(attList.m_lstGameObj[25]);
        m_rightItemCtrl.SetItemTitle(attList.m_lstGameObj[26]);

        // Makes sure the three row templates carry their item components; rows are later cloned
        // from these templates with NGUITools.AddChild.
        this.CheckAndAddComp<PeiShiMainTypeItem>(m_prfbPeiShiMainTypeItem, true, null);
        this.CheckAndAddComp<PeiShiSubTypeItem>(m_prfbPeiShiSubItem, true, null);
        this.CheckAndAddComp<PeiShiPointTableItem>(m_prfbPeiShiPointTableItem, true, null);
    }

    /// <summary>
    /// Tabs are built and the right side is reset to Empty only on the first call for this
    /// instance. CheckSelectItem runs on every call, so a preset item id is honored each time the
    /// panel is opened. Awake must already have run.
    /// </summary>
    public void Init()
    {
        if (!m_bIsInited)
        {
            m_bIsInited = true;
            m_dataDic = new Dictionary<int, List<int>>();
            InitScrollView();
            SetRightPanelState(ERightPanelState.Empty);
        }

        CheckSelectItem();
    }

    /// <summary>
    /// When an item id is preset, every sub type of every page is tested with IsMatch. The loop
    /// does not break, so the last match wins. With a match, the tab at that dictionary position is
    /// chosen. Otherwise the id is compared with the Param of config 2801, which picks the first
    /// tab, and of config 2802, which picks the second tab, or the first when only one exists. The
    /// chosen tab is then clicked through DelayToSelect.
    /// </summary>
    private void CheckSelectItem()
    {
        if (m_inlayData.CurrentItemId != -1)
        {
            PeiShiMainTypeItem item = null;
            m_useItemId = m_inlayData.CurrentItemId;
            // Resets the preset to -1 so a later Init does not select the same item again.
            m_inlayData.CurrentItemId = -1;
            m_selectMainIndex = -1;
            m_selectSubIndex = -1;
            Tab_PeiShiCompoundType peiShiCompoundType;
            List<int> subTypeIdList;
            int mainIndex = 0;
            foreach (KeyValuePair<int, List<int>> pair in m_dataDic)
            {
                subTypeIdList = pair.Value;
                for (int i = 0; i < subTypeIdList.Count; ++i)
                {
                    peiShiCompoundType = DataInstance<Tab_PeiShiCompoundType>.Instance.GetDataById(subTypeIdList[i]);
                    if (IsMatch(peiShiCompoundType, m_useItemId))
                    {
                        m_selectMainIndex = mainIndex;
                        m_selectSubIndex = i;
                    }
                }
                // Counts dictionary entries in enumeration order, the same numbering
                // InitScrollView gives as item.Index.
                mainIndex++;
            }
            if (m_selectMainIndex != -1)
            {
                // Bounds check against the tabs that actually exist in the main grid.
                if ((m_selectMainIndex >= 0) && (m_selectMainIndex < m_mainGrid.transform.childCount))
                {
                    item = this.CheckAndAddComp<PeiShiMainTypeItem>(m_mainGrid.transform.GetChild(m_selectMainIndex).gameObject, true);
                }
            }
            else
            {
                // Fallback when no compound type lists the item as its first requirement;
                // m_selectSubIndex stays -1 on this path.
                if (m_mainGrid.transform.childCount > 0)
                {
                    Tab_ClientConfig continueDiaConfig = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2801);
                    Tab_ClientConfig tacitDiaConfig = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2802);
                    if ((continueDiaConfig != null) && (continueDiaConfig.Param == m_useItemId))
                    {
                        item = this.CheckAndAddComp<PeiShiMainTypeItem>(m_mainGrid.transform.GetChild(0).gameObject, true);
                    }
                    else if ((tacitDiaConfig != null) && (tacitDiaConfig.Param == m_useItemId))
                    {
                        if (m_mainGrid.transform.childCount > 1)
                        {
                            item = this.CheckAndAddComp<PeiShiMainTypeItem>(m_mainGrid.transform.GetChild(1).gameObject, true);
                        }
                        else
                        {
                            item = this.CheckAndAddComp<PeiShiMainTypeItem>(m_mainGrid.transform.GetChild(0).gameObject, true);
                        }
                    }
                }
            }
            // With no tab found, the panel keeps its current selection.
            if (item != null)
            {
                AddAndProcessCoroutine(DelayToSelect(item.rootObj));
            }
        }
    }


    /// <summary>
    /// True when any non-empty slot (-1 marks an empty one) of the type names a compound whose
    /// first requirement is nItemId. For example, CompoundIDList [10, -1, 12] where compound 12
    /// requires the item returns true. Later requirements are not compared.
    /// </summary>
    private bool IsMatch(Tab_PeiShiCompoundType vPeiShiCompoundType, int nItemId)
    {
        foreach (int id in vPeiShiCompoundType.CompoundIDList)
        {
            if (id == -1)
            {
                continue;
            }
            if (DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(id).RequireIDList[0] == nItemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clicks the main tab first, which rebuilds the sub grid and selects its first row. It then
    /// clicks the sub row at m_selectSubIndex, and after a second yield picks the point row whose
    /// first requirement is m_useItemId. The yields let those UI changes run between steps. On the
    /// fallback path m_selectSubIndex is -1, so only the tab and its first sub row get selected.
    /// </summary>
    private IEnumerator DelayToSelect(GameObject vGo)
    {
        yield return 3;
        MainTableItemOnClick(vGo);
        if ((m_selectSubIndex >= 0) && (m_selectSubIndex < m_subGrid.transform.childCount))
        {
            SubTableItemOnClick(m_subGrid.transform.GetChild(m_selectSubIndex).gameObject);
            yield return 3;
            // m_pointList was rebuilt by SetRightPanelState(SelectEquipPoint) during
            // SubTableItemOnClick; the first row matching the item is chosen.
            foreach (PeiShiPointTableItem item in m_pointList)
            {
                if (item.m_peiShiCompoundBase.RequireIDList[0] == m_useItemId)
                {
                    PeiShiPointTableItemOnClick(item.rootObj);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// SelectEquipPoint needs m_curMainTableItem for the title and m_curSubTableItem for
    /// InitPeiShiPointScrollView, so both must be set before this state is requested.
    /// </summary>
    private void SetRightPanelState(ERightPanelState eState)
    {
        switch (eState)
        {
            case ERightPanelState.Empty:
                m_emptyPanel.SetActive(true);
                m_compoundPanel.SetActive(false);
                m_selectPointPanel.SetActive(false);
                break;

            case ERightPanelState.SelectEquipPoint:
                m_emptyPanel.SetActive(false);
                m_compoundPanel.SetActive(false);
                m_selectPointPanel.SetActive(true);

                m_compoundTargetTitleLabel.text = StrDictionary.GetClientDictionaryString("#{1583}", m_curMainTableItem.m_nameLabel.text);
                InitPeiShiPointScrollView();
                break;

            case ERightPanelState.Compound:
                m_emptyPanel.SetActive(false);
                m_compoundPanel.SetActive(true);
                m_selectPointPanel.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Drops -1 slots so that list position equals point row position in InitPeiShiPointScrollView.
    /// </summary>
    private List<int> GetCurItemIdList(Tab_PeiShiCompoundType vPeiShiCompoundType)
    {
        List<int> list = new List<int>();
        foreach (int id in vPeiShiCompoundType.CompoundIDList)
        {
            if (id == -1)
            {
                continue;
            }
            list.Add(id);
        }
        return list;
    }

    /// <summary>
    /// 装备孔位选择界面
    /// </summary>
    private void InitPeiShiPointScrollView()
    {
        // Existing rows are reused. Missing rows are added, with their click handler attached only
        // at creation, and extra rows are destroyed. For example, 5 ids with 3 rows adds 2 rows,
        // and 2 ids with 3 rows destroys the row at position 2.
        List<int> curDataList = GetCurItemIdList(m_curSubTableItem.m_peiShiCompoundType);

        int curCount = curDataList.Count - m_peiShiPointGrid.transform.childCount;
        GameObject go = null;
        PeiShiPointTableItem item = null;
        CItem cItem;
        if (curCount > 0)
        {
            for (int i = 0; i < curCount; i++)
            {
                go = NGUITools.AddChild(m_peiShiPointGrid.gameObject, m_prfbPeiShiPointTableItem);
                item = this.CheckAndAddComp<PeiShiPointTableItem>(go, true);
                UIEventListener.Get(item.rootObj).onClick = PeiShiPointTableItemOnClick;
            }
        }
        else if (curCount < 0)
        {
            // Unity's Destroy takes effect later in the frame, so the destroyed rows may still be
            // children during the fill loop below. That loop only touches the first
            // curDataList.Count children.
            for (int i = curDataList.Count; i < m_peiShiPointGrid.transform.childCount; i++)
            {
                GameObject.Destroy(m_peiShiPointGrid.transform.GetChild(i).gameObject);
            }
        }
        if (m_pointList == null)
        {
            m_pointList = new List<PeiShiPointTableItem>();
        }
        else
        {
            m_pointList.Clear();
        }
        // Each row is bound to its compound row, deselected and given an icon and name. The
        // compound id is also used as the Tab_CommonItem id, so each compound entry and its
        // produced item share an id.
        for (int i = 0; i < curDataList.Count; i++)
        {
            go = m_peiShiPointGrid.GetChild(i).gameObject;
            go.SetActive(true);
            item = this.CheckAndAddComp<PeiShiPointTableItem>(go, true);
            m_pointList.Add(item);
            item.m_peiShiCompoundBase = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(curDataList[i]);
            item.Selected = false;
            cItem = new CItem();
            cItem.ItemId = curDataList[i];
            item.m_commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(cItem.ItemId);
            item.m_itemCtrl.ChangeItem(cItem);
            item.m_itemCtrl.SetShowGetWay(false);
            item.SetName(item.m_commonItem.Name);
        }

        // Repositions the rows, then resets the scroll view so the list starts from the top for
        // the new sub type.
        m_peiShiPointGrid.Reposition();
        m_peiShiPointScrollView.ResetPosition();
    }


    /// <summary>
    /// Records the chosen compound row and its produced item, switches to the compound view and
    /// fills the three cells from the bag. These are the fields the compound button relies on.
    /// </summary>
    private void PeiShiPointTableItemOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }

        PeiShiPointTableItem tableItem = this.CheckAndAddComp<PeiShiPointTableItem>(vGo, true);

        m_targetPeiShiCompoundBase = tableItem.m_peiShiCompoundBase;

        m_targetItemId = tableItem.m_commonItem.Id;
        m_targetCommonItem = tableItem.m_commonItem;
        SetRightPanelState(ERightPanelState.Compound);

        SetRightInfo(m_targetCommonItem);
    }

    /// <summary>
    /// The argument is used only for the null check; the cells are filled from m_targetCommonItem
    /// and m_targetPeiShiCompoundBase, so a point row must have been picked first.
    /// </summary>
    private void SetRightInfo(Tab_CommonItem vCommonItem)
    {
        if (vCommonItem == null)
        {
            return;
        }

        CItem cItem = new CItem();
        cItem.ItemId = m_targetCommonItem.Id;
        cItem.ItemCount = 1;
        cItem.BindFlag = false;

        //设置要提升至的宝石
        m_tgtItemCtrl.ChangeItem(cItem);
        m_tgtItemCtrl.SetShowGetWay(false);

        //设置要提升的第一个宝石信息
        cItem = new CItem();
        // Left cell: the first required item with its bag count, labeled against RequireNumList[0]
        // by the two-color helper.
        cItem.ItemId = m_targetPeiShiCompoundBase.RequireIDList[0];
        cItem.ItemCount = m_backPack.GetItemCountByDataId(cItem.ItemId);

        m_leftItemCtrl.ChangeItem(cItem);
        m_leftItemCtrl.SetShowGetWay(true);
        m_leftLock.SetActive(false);
        UIManager.SetItemNumLabelByTowColor(m_leftItemCtrl.m_ItemCount, cItem.ItemCount, m_targetPeiShiCompoundBase.RequireNumList[0]);

        //设置要提升的第二个宝石信息
        cItem = new CItem();
        // Substitute item id from config 2801 + page - 1, so page 1 reads 2801 and page 2 reads
        // 2802. These are the same ids CheckSelectItem uses to map an item to a tab. Without that
        // config, ItemId stays at CItem's default.
        Tab_ClientConfig tacitDelayDiamondId = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2801 + (int)m_curMainTableItem.m_pageIndex - 1);
        if (tacitDelayDiamondId != null)
        {
            cItem.ItemId = tacitDelayDiamondId.Param;
        }
        cItem.ItemCount = m_backPack.GetItemCountByDataId(cItem.ItemId);

        m_rightItemCtrl.ChangeItem(cItem);
        m_rightItemCtrl.SetShowGetWay(true);
        // Forces a visible "0" when the bag holds none of the substitute.
        if (cItem.ItemCount <= 0)
        {
            m_rightItemCtrl.m_ItemCount.text = "0";
            m_rightItemCtrl.m_ItemCount.gameObject.SetActive(true);
        }
        m_rightLock.SetActive(false);

        //设置合成的相关文字信息

        int leftNeedCount = 0;
        #region [输出界面文本提示]
        // Shortfall of the left stack. For example, a requirement of 5 with 3 held gives 2. With 1
        // substitute the number gets the red [FF0A0A] tag; with 2 or more it gets [1851a6].
        if (m_leftItemCtrl.Item.ItemCount < m_targetPeiShiCompoundBase.RequireNumList[0])
        {
            leftNeedCount = m_targetPeiShiCompoundBase.RequireNumList[0] - m_leftItemCtrl.Item.ItemCount;
        }
        string strNeed = string.Empty;
        if (m_rightItemCtrl.Item.ItemCount >= leftNeedCount)
        {
            strNeed = "[1851a6]" + leftNeedCount + "[-]";
        }
        else
        {
            strNeed = "[FF0A0A]" + leftNeedCount + "[-]";
        }

        // HeadWare tabs use tip strings 1579 and 1580; every other page uses 1581 and 1582.
        if (m_curMainTableItem.m_pageIndex == PeiShiMainTypeItem.EPageIndex.HeadWare)
        {
            m_bottomTips1Label.text = StrDictionary.GetClientDictionaryString("#{1579}", m_rightItemCtrl.Item.ItemCount);
        m_bottomTips2Label.text = StrDictionary.GetClientDictionaryString("#{1580}", strNeed);
        }
        else 
        {
            m_bottomTips1Label.text = StrDictionary.GetClientDictionaryString("#{1581}", m_rightItemCtrl.Item.ItemCount);
            m_bottomTips2Label.text = StrDictionary.GetClientDictionaryString("#{1582}", strNeed);
        }
        #endregion
    }
    #region [InitScrollView]
    /// <summary>
    /// Probes pages 1..MAX_PAGE_COUNT, keeps the non-empty ones in m_dataDic, then builds one main
    /// tab per entry. Each tab's Index is its position and m_pageIndex is the page number cast to
    /// EPageIndex. Its label string id is 1576 + page - 1, so page 2 uses 1577. It must run only
    /// once, because Dictionary.Add throws on an existing key.
    /// </summary>
    private void InitScrollView()
    {
        m_curMainTableItem = null;
        m_curSubTableItem = null;
        StringBuilder strBuilder = new StringBuilder();
        GameObject go;
        PeiShiMainTypeItem item;
        List<int> subTypeIdList = null;
        m_mainTypeList = new List<PeiShiMainTypeItem>();
        int index = 0;
        for (int i = 0; i < MAX_PAGE_COUNT; i++)
        {
            subTypeIdList = GetPeiShiSubTypesList(i + 1);
            if ((subTypeIdList != null) && (subTypeIdList.Count > 0))
            {
                m_dataDic.Add(i + 1, subTypeIdList);
            }
        }

        index = 0;
        foreach (KeyValuePair<int, List<int>> pair in m_dataDic)
        {
            go = NGUITools.AddChild(m_mainGrid.gameObject, m_prfbPeiShiMainTypeItem);
            go.SetActive(true);
            item = this.CheckAndAddComp<PeiShiMainTypeItem>(go, true);
            m_mainTypeList.Add(item);
            item.Index = index;
            item.m_pageIndex = (PeiShiMainTypeItem.EPageIndex)pair.Key;
            item.m_nameLabel.text = StrDictionary.GetClientDictionaryString("#{" + (1576 + pair.Key - 1) + "}");
            UIEventListener.Get(go).onClick = MainTableItemOnClick;
            index++;
        }

        m_mainGrid.Reposition();
    }

    /// <summary>
    /// Handles three cases. Clicking the selected current tab collapses it: the sub grid is hidden
    /// and the main grid is repositioned to close the gap. Clicking the current tab while it is
    /// collapsed re-expands it without rebuilding. Clicking another tab moves the selection to it
    /// and rebuilds the sub grid with that tab's page.
    /// </summary>
    private void MainTableItemOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        if (m_curMainTableItem != null && m_curMainTableItem.Selected && m_curMainTableItem.rootObj == vGo)
        {
            m_curMainTableItem.Selected = false;
            m_subGrid.gameObject.SetActive(false);
            m_mainGrid.Reposition();
            return;
        }
        else if (m_curMainTableItem != null && m_curMainTableItem.rootObj == vGo)
        {
            m_curMainTableItem.Selected = true;
            m_subGrid.gameObject.SetActive(true);
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);
            return;
        }

        if (m_curMainTableItem != null)
        {
            m_curMainTableItem.Selected = false;
        }
        m_curMainTableItem = this.CheckAndAddComp<PeiShiMainTypeItem>(vGo, true);
        m_curMainTableItem.Selected = true;
        m_subGrid.gameObject.SetActive(true);

        m_mainGrid.Reposition();
        // The grid is repositioned first so the new tab sits in its slot before the sub grid is
        // placed 31 units under it.
        m_subGrid.transform.localPosition = m_curMainTableItem.rootTransform.localPosition + new Vector3(0, m_yOffset);

        List<int> lstDiamond = GetPeiShiSubTypesList((int)m_curMainTableItem.m_pageIndex);
        FillSubGrid(lstDiamond, true);
    }

    /// <summary>
    /// Linearly scans every compound type and keeps those on the given page, in table enumeration
    /// order. It returns an empty list, never null, when the page has no types.
    /// </summary>
    private List<int> GetPeiShiSubTypesList(int pageIndex)
    {
        List<int> lstDiamondType = new List<int>();
        Dictionary<int, Tab_PeiShiCompoundType> dic = DataInstance<Tab_PeiShiCompoundType>.Instance.GetData();
        int index = 0;
        foreach (KeyValuePair<int, Tab_PeiShiCompoundType> pair in dic)
        {
            if (pair.Value.Page == pageIndex)
            {
                lstDiamondType.Add(pair.Value.ID);
            }
            index++;
        }

        return lstDiamondType;
    }

    /// <summary>
    /// Rebuilds all sub rows from scratch, with every row deselected.
    /// </summary>
    private void FillSubGrid(List<int> lstDiamond, bool bIsMainBtnOnClick)
    {
        NGUITools.DestroyChildren(m_subGrid.transform);
        if (m_subTypeList == null)
        {
            m_subTypeList = new List<PeiShiSubTypeItem>();
        }
        else
        {
            m_subTypeList.Clear();
        }
        {
            Tab_PeiShiCompoundType table; PeiShiSubTypeItem item;
            GameObject go;
            for (int i = 0; i < lstDiamond.Count; i++)
            {
                table = DataInstance<Tab_PeiShiCompoundType>.Instance.GetDataById(lstDiamond[i]);
                go = NGUITools.AddChild(m_subGrid.gameObject, m_prfbPeiShiSubItem);
                go.SetActive(true);
                UIEventListener.Get(go).onClick = SubTableItemOnClick;
                item = this.CheckAndAddComp<PeiShiSubTypeItem>(go, true);

                m_subTypeList.Add(item);
                item.m_peiShiCompoundType = table;
                item.Selected = false;
                item.SetName(table.Name);
            }
        }

        m_subGrid.Reposition();

        // Only a main tab click auto-selects the first sub row, which moves the right side to
        // point selection.
        if (bIsMainBtnOnClick && m_subGrid.transform.childCount > 0)
        {
            SubTableItemOnClick(m_subGrid.transform.GetChild(0).gameObject);
        }
        // Pushes the following main tabs down to make room for the expanded sub grid.
        if (m_curMainTableItem.Selected)
        {
            ShiftMainDiamondTypeItemPosit(m_curMainTableItem, true);
        }
    }

    private void ClearExceedItems()
    {
        NGUITools.DestroyChildren(m_subGrid.transform);
    }


    /// <summary>
    /// Repositions both grids, then moves every main tab after m_curMainTableItem.Index down by
    /// (sub row count × cellHeight + 1). For example, 3 rows of height 60 shift them 181 units.
    /// When bExpand is false, only the grids are repositioned.
    /// </summary>
    private void ShiftMainDiamondTypeItemPosit(PeiShiMainTypeItem vDiamondTypeItem, bool bExpand)
    {
        m_subGrid.Reposition();
        m_mainGrid.Reposition();
        if (bExpand)
        {
            for (int i = m_curMainTableItem.Index + 1; i < m_mainGrid.transform.childCount; ++i)
            {

                m_mainGrid.transform.GetChild(i).localPosition += new Vector3(0f, -1f * m_subGrid.transform.childCount * m_subGrid.cellHeight - 1f);
            }
        }
    }

    /// <summary>
    /// The compound effect is cleared on every click. A repeat click on the already selected row
    /// stops there. Otherwise the selection moves to the clicked row, the point list is rebuilt,
    /// and the sound plays.
    /// </summary>
    private void SubTableItemOnClick(GameObject vGo)
    {
        NGUITools.DestroyChildren(m_effectContainer.transform);
        if (m_curSubTableItem != null && m_curSubTableItem.Selected && m_curSubTableItem.rootObj == vGo)
        {
            return;
        }
        if (m_curSubTableItem != null && m_curSubTableItem.Selected)
        {
            m_curSubTableItem.Selected = false;
        }
        m_curSubTableItem = this.CheckAndAddComp<PeiShiSubTypeItem>(vGo, true);
        m_curSubTableItem.Selected = true;
        SetRightPanelState(ERightPanelState.SelectEquipPoint);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }
    #endregion

    /// <summary>
    /// Closes the panel through UIManager by its UI id.
    /// </summary>
    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(66);
    }

    /// <summary>
    /// 检查条件
    /// </summary>
    /// <returns></returns>
    private bool CheckCondiction()
    {
        // Checks, in order, free bag space, a chosen target, and left plus substitute counts
        // reaching the first requirement. Each failure shows its own tip. For example, needing 5
        // with 3 left and 1 substitute fails, while 2 substitutes pass.
        if (m_backPack.GetCanContainerSize() <= 0)
        {
            MessageTipManager.ShowTips(1512);
            return false;
        }

        if (m_targetCommonItem == null || m_targetPeiShiCompoundBase == null)
        {
            MessageTipManager.ShowTips(1575);
            return false;
        }

        if ((m_leftItemCtrl.Item.ItemCount + m_rightItemCtrl.Item.ItemCount) < (m_targetPeiShiCompoundBase.RequireNumList[0]))
        {
            MessageTipManager.ShowTips(1539);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 合成按钮
    /// </summary>
    public void CompoundBtnOnClick()
    {
        // The button effect and sound play once the checks pass. If the left stack alone covers
        // the requirement, the request goes straight on. Otherwise a confirmation box is shown,
        // and its OK button calls ContinueCompound.
        if (!CheckCondiction())
        {
            return;
        }

        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("UIEffect/").Append(BTN_EFFECT_NAME);
        EffectManager.Instance.CreateEffect(strBuilder.ToString(), m_compoundBtn.gameObject, 0, BTN_EFFECT_NAME, 1000);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22032);
        strBuilder = null;

        if (m_leftItemCtrl.Item.ItemCount >= m_targetPeiShiCompoundBase.RequireNumList[0])
        {
            m_isAdditional = false;
            ContinueCompound();
        }
        else
        {
            m_isAdditional = true;
            AskAdditionalCompound();
        }
    }

    /// <summary>
    /// Does nothing until a main tab is chosen; the help text depends on whether that tab is
    /// HeadWare.
    /// </summary>
    public void IntroBtnOnClick()
    {
        if (m_curMainTableItem == null)
        {
            return;
        }
        string title = StrDictionary.GetClientDictionaryString("#{1554}");
        string content = string.Empty;
        if (m_curMainTableItem.m_pageIndex == PeiShiMainTypeItem.EPageIndex.HeadWare)
        {
            content = StrDictionary.GetClientDictionaryString("#{1584}");
        }
        else 
        {
            content = StrDictionary.GetClientDictionaryString("#{1585}");
        }
        HelpTipsUI.OpenWaitBox(content, title, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 询问自动合成
    /// </summary>
    private void AskAdditionalCompound()
    {
        // The message gets the required item's name, the shortfall (requirement minus left count,
        // such as 5 - 3 = 2) and the substitute's name.
        Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_targetPeiShiCompoundBase.RequireIDList[0]);
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString(
            "#{1578}",
            item.Name,
            m_targetPeiShiCompoundBase.RequireNumList[0] - m_leftItemCtrl.Item.ItemCount,
            m_rightItemCtrl.Item.GetCommonItemTab.Name),
            string.Empty,
            ContinueCompound,
            CancleCompound,
            NGUIText.Alignment.Center,
            -1,
            -1,
            StrDictionary.GetClientDictionaryString("#{1669104}"),
            StrDictionary.GetClientDictionaryString("#{1669105}"),
            null);
    }

    /// <summary>
    /// Reads bound and unbound counts from the bag at call time. The request is sent only when a
    /// single bind state covers the requirement; otherwise a confirmation box comes first. For
    /// example, needing 5 with 2 bound and 3 unbound leads to the box. In additional mode the left
    /// and substitute counts of each bind state are summed before comparing.
    /// </summary>
    void ContinueCompound()
    {
        int leftBindedCount = m_backPack.GetBindItemCountByDataId(m_leftItemCtrl.Item.ItemId);   //左边绑定的道具数量
        int leftUnbindedCount = m_backPack.GetUnBindItemCountByDataId(m_leftItemCtrl.Item.ItemId);   //左边未绑定的道具数量
        int rightBindedCount = m_backPack.GetBindItemCountByDataId(m_rightItemCtrl.Item.ItemId);   //右边绑定的道具数量
        int rightUnbindedCount = m_backPack.GetUnBindItemCountByDataId(m_rightItemCtrl.Item.ItemId);   //右边未绑定的道具数量
        if (!m_isAdditional)
        {
            if ((leftBindedCount >= m_targetPeiShiCompoundBase.RequireNumList[0]) || (leftUnbindedCount >= m_targetPeiShiCompoundBase.RequireNumList[0]))
            {
                SendCompoundMsg();
            }
            else
            {
                AskBindedTargetToCompound();
            }
        }
        else
        {
            if ((leftBindedCount + rightBindedCount >= m_targetPeiShiCompoundBase.RequireNumList[0]) || (leftUnbindedCount + rightUnbindedCount >= m_targetPeiShiCompoundBase.RequireNumList[0]))
            {
                SendCompoundMsg();
            }
            else
            {
                AskBindedTargetToCompound();
            }
        }
    }

    private void AskBindedTargetToCompound()
    {
        // Closes UI 88 if it is open before the box is shown.
        if (UIManager.GetUIByUIInfo(88))
        {
            UIManager.CloseUI(88);
        }
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1547}"),
            string.Empty,
            SendCompoundMsg,
            CancleCompound,
            NGUIText.Alignment.Center,
            -1,
            -1,
            StrDictionary.GetClientDictionaryString("#{1669104}"),
            StrDictionary.GetClientDictionaryString("#{1669105}"),
            null);
    }

    /// <summary>
    /// 合成消息
    /// </summary>
    private void SendCompoundMsg()
    {
        // Sends only the target compound id with the PeiShi flag set. Bag counts are not changed
        // here; the cells refresh when UPDATE_ITEM reaches UpdateItem, and the result arrives
        // through UpdatePeiShiCompoundInfo.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask();
        msg.ItemId = m_targetPeiShiCompoundBase.ID;
        msg.IsAllCompound = false;
        msg.IsPeiShiCompound = true;
        msg.IsEquipCompound = false;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// 取消合成
    /// </summary>
    private void CancleCompound()
    {
    }

    /// <summary>
    /// Plays the compound effect in the effect container on success; a failed result does nothing
    /// here. SubTableItemOnClick clears this container.
    /// </summary>
    private void UpdatePeiShiCompoundInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret vMsg)
    {
        if (vMsg.Result)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("UIEffect/").Append(COMPOUND_EFFECT_NAME);
            EffectManager.Instance.CreateEffect(strBuilder.ToString(), m_effectContainer, 0, COMPOUND_EFFECT_NAME, 2000);
        }
    }

    /// <summary>
    /// Refreshes the cells and tips from the current bag after item changes; SetRightInfo returns
    /// early when no target row has been picked yet.
    /// </summary>
    private void UpdateItem()
    {
        if (m_curSubTableItem == null)
        {
            return;
        }

        SetRightInfo(m_targetCommonItem);
    }

    /// <summary>
    /// UI enable events carry an object name, and only this panel's root name reacts. It registers
    /// the compound result and item update handlers.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.CGS_SearchFriend_Ret, UpdatePeiShiCompoundInfo);
        CEventManager.Instance.RegisterEvent(EEventType.UPDATE_ITEM, UpdateItem);

    }

    /// <summary>
    /// Mirrors HandleOnEnable for this root and also removes any running compound and button
    /// effects by group.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.CGS_SearchFriend_Ret, UpdatePeiShiCompoundInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_ITEM, UpdateItem);
        EffectManager.Instance.RemoveByGroupName(COMPOUND_EFFECT_NAME);
        EffectManager.Instance.RemoveByGroupName(BTN_EFFECT_NAME);

    }

    /// <summary>
    /// Runs the disable path with the panel's own name so the handlers and effects are removed even
    /// without a UI_DISABLED event, then drops the enable/disable subscriptions made in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ENABLED, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_DISABLED, HandleOnDisable);
    }
}
