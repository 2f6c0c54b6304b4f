/*
 * Builds and drives a panel for raising the CuiLian level of gems inlaid in equipment. A left
 * table lists each equip point that has gem slots, with an expandable child row for each eligible
 * gem, and a right panel shows the selected gem's current and next level, the material cost and a
 * button. Init clears the right panel, then Refresh rebuilds the left table from InlayData and the
 * equipment pack, opens a default parent and updates red-point markers for gems whose next step
 * the backpack can already pay for. Clicking a parent collapses the others and selects its first
 * gem, and clicking a gem stores its DiamondInfo in CurrentDiamondInfo and redraws the right
 * panel. The button sends CG_DiamondCuiLian_Ask, and the GC_DiamondCuiLian_Ret reply, handled only
 * while the panel is enabled, updates the stored level, redraws, refreshes red points and plays an
 * effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Shark;
using Games.Item;
using ixlavo.hotfix;

/// <summary>
/// Awake must run before Init, because Init relies on the dictionaries, the equipment list and the
/// widgets that Awake sets up.
/// </summary>
public class DiamondCuiLianUI : ComponentBase
{
    /// <summary>
    /// Identifies one inlaid gem: nId is its item id, nLevel its current CuiLian level, nPoint the
    /// equip point and nSlotIndex the slot on that point, with -1 meaning unset. The same instance
    /// is stored in m_ItemDic and in CurrentDiamondInfo, so a level written through one is seen
    /// through the other.
    /// </summary>
    public class DiamondInfo
    {
        public int nId = -1;
        public int nLevel = -1;
        public int nPoint = -1;
        public int nSlotIndex = -1;

        public DiamondInfo(int id, int level, int point, int slotIndex)
        {
            nId = id;
            nLevel = level;
            nPoint = point;
            nSlotIndex = slotIndex;
        }

        /// <summary>
        /// Resets every field to the -1 unset marker.
        /// </summary>
        public void Clear()
        {
            nId = -1;
            nLevel = -1;
            nPoint = -1;
            nSlotIndex = -1;
        }
    }

    UITable m_DiamandCuiLianTable = null;
    UIScrollView m_ScrollView = null;
    GameObject m_prfbMainTableItem = null;

    UIItemCtrl m_TargetItem = null;
    UIItemCtrl m_SourceItem = null;
    UIItemCtrl m_MaterialItem = null;

    GameObject m_CurrGo = null;
    GameObject m_NextGo = null;
    GameObject m_InfoGo = null;
    GameObject m_NoEquipLabelGo = null;

    UIItemCtrl m_JiPinItem = null;

    GameObject EffectParent = null;
    GameObject IconEffectParent = null;
    GameObject IconEffectPrefab = null;

    GameObject MaxSprite = null;

    UILabel m_CurrentLevel = null;
    UILabel m_CurrentAttr = null;
    UILabel m_NextLevel = null;
    UILabel m_NextAttr = null;
    UILabel m_Info1 = null;
    UILabel m_Info2 = null;
    UILabel m_Info3 = null;

    UILabel m_NumLabel = null;
    UILabel m_TargetIconLabel = null;
    UILabel m_SourceIconLabel = null;

    UIButton m_CuiLianBtn = null;
    /// <summary>
    /// Equip points whose Tab_DiamondSet row has at least one slot, in ascending point order;
    /// InitLeftPanel builds one left-table parent for each entry.
    /// </summary>
    List<EEquipPoint> vEquipPoint = null;
    /// <summary>
    /// Built once in InitVariables and not rebuilt by Refresh; IsInlayDiamond and GetInlayItemList
    /// use the first entry whose adjusted point matches.
    /// </summary>
    List<CItem> m_equipList = null;
    InlayData m_inlayData = null; 

    /// <summary>
    /// Parent row opened last; clicking the same parent again collapses it instead of reopening it.
    /// </summary>
    GameObject m_LastClickGo = null;
    /// <summary>
    /// Button of the selected gem row, disabled to mark the selection and re-enabled when another
    /// gem is picked.
    /// </summary>
    UIButton m_LastClickButton = null;

    /// <summary>
    /// Gem shown on the right panel and sent in requests; it stays null until a gem row is clicked.
    /// </summary>
    DiamondInfo CurrentDiamondInfo = null;

    /// <summary>
    /// Maps each gem row object to its DiamondInfo; ResetComposeItem fills it, and clicks and
    /// red-point checks read it.
    /// </summary>
    Dictionary<GameObject, DiamondInfo> m_ItemDic = null;
    /// <summary>
    /// Maps each parent row object to whether IsInlayDiamond found an eligible gem on its equip
    /// point.
    /// </summary>
    Dictionary<GameObject, bool> m_HasDiamondDic = null;

    /// <summary>
    /// Maps each parent row to the preview item id from GetDiamondIdByEquipPoint, or -1.
    /// </summary>
    Dictionary<GameObject, int> m_JiPinDic = null;

    GameObject IconEffect = null;
    string EffectName = null;

    /// <summary>
    /// Order matters here: InitVariables and InitInspector must fill the fields before the labels
    /// and the icon effect are touched. HandleOnEnable is called directly so the reply handler is
    /// registered even when the root is already active; later enable and disable events toggle it
    /// by root name.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();

        m_Info1.text = StrDictionary.GetSimpleString(4600);
        m_Info2.text = StrDictionary.GetSimpleString(4601);
        m_Info3.text = StrDictionary.GetSimpleString(4602);

        // A single IconEffect instance is made here, and ClearUp and InitCuiLianPanel only show or
        // hide it.
        IconEffect = GameObject.Instantiate<GameObject>(IconEffectPrefab, IconEffectParent.transform);
        IconEffect.SetActive(false);

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Reacts only to enable events for this panel's own root object, and then subscribes
    /// OnCuiLianSuccess to the reply event.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret>(EEventType.Player_DiamondCuiLian, OnCuiLianSuccess);
    }

    /// <summary>
    /// Mirror of HandleOnEnable: unsubscribes the reply handler when this panel's root is disabled.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret>(EEventType.Player_DiamondCuiLian, OnCuiLianSuccess);
    }

    /// <summary>
    /// Unsubscribes the reply handler first, then removes the enable and disable listeners that
    /// Awake added, so no event still points at this object.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Scans Tab_DiamondSet ids 0 to 15; an id with no row, or with a SlotNum of 0, is left out of
    /// vEquipPoint.
    /// </summary>
    private void InitVariables()
    {
        vEquipPoint = new List<EEquipPoint>();
        for (int i = 0; i < 16; ++i)
        {
            Tab_DiamondSet data = DataInstance<Tab_DiamondSet>.Instance.GetDataById(i);
            if (data != null)
            {
                if (data.SlotNum > 0)
                    vEquipPoint.Add((EEquipPoint)i);
            }
        }
        m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;
        m_equipList = GameManager.gameManager.PlayerDataPool.EquipPack.ItemList.OrderBy(item => item.GetEquipAttrTab.Component).ToList<CItem>();
        m_ItemDic = new Dictionary<GameObject, DiamondInfo>();
        m_HasDiamondDic = new Dictionary<GameObject, bool>();
        m_JiPinDic = new Dictionary<GameObject, int>();

        EffectName = "UIEffect/BG_UI_baoshi_02_cuilian";
    }

    /// <summary>
    /// Reads widgets from the AttributeList by fixed index, so the prefab's list order must match
    /// these indexes exactly; an index beyond a list's length throws here.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();

        var goList = attrList.m_lstGameObj;
        var labelList = attrList.m_lstLabel;
        var btnList = attrList.m_lstUIButton;

        m_DiamandCuiLianTable = goList[0].GetComponent<UITable>();
        m_ScrollView = goList[1].GetComponent<UIScrollView>();
        m_prfbMainTableItem = goList[2];

        m_TargetItem = CheckAndAddComp<UIItemCtrl>(goList[3]);
        // Clearing onClick before adding leaves each slot icon with a single BtnOnClick handler,
        // even if the button already had listeners.
        m_TargetItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_TargetItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_TargetItem.BtnOnClick));

        m_SourceItem = CheckAndAddComp<UIItemCtrl>(goList[4]);
        m_SourceItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_SourceItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_SourceItem.BtnOnClick));

        m_MaterialItem = CheckAndAddComp<UIItemCtrl>(goList[5]);
        m_MaterialItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_MaterialItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_MaterialItem.BtnOnClick));

        m_CurrGo = goList[6];
        m_NextGo = goList[7];
        m_InfoGo = goList[8];
        m_NoEquipLabelGo = goList[9];

        m_JiPinItem = CheckAndAddComp<UIItemCtrl>(goList[10]);
        m_JiPinItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_JiPinItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_JiPinItem.BtnOnClick));

        EffectParent = goList[11];
        IconEffectParent = goList[12];
        IconEffectPrefab = goList[13];

        MaxSprite = goList[14];

        m_CurrentLevel = labelList[0];
        m_CurrentAttr = labelList[1];

        m_NextLevel = labelList[2];
        m_NextAttr = labelList[3];

        m_Info1 = labelList[4];
        m_Info2 = labelList[5];
        m_Info3 = labelList[6];

        m_NumLabel = labelList[7];
        m_TargetIconLabel = labelList[8];
        m_SourceIconLabel = labelList[9];

        btnList[0].onClick.Add(new EventDelegate(OnHelpBtnClick));
        btnList[1].onClick.Add(new EventDelegate(OnCuiLianBtnClick));
        m_CuiLianBtn = btnList[1];

        // All three slot icons share the quality effect object at index 15.
        m_TargetItem.SetQualityEffect(goList[15]);
        m_SourceItem.SetQualityEffect(goList[15]);
        m_MaterialItem.SetQualityEffect(goList[15]);
    }

    /// <summary>
    /// Puts the right panel back into its empty state: details hidden, slots emptied, counter and
    /// icon labels blanked, button disabled and hidden. Each parent click calls it before drawing
    /// again.
    /// </summary>
    private void ClearUp()
    {
        m_CurrGo.SetActive(false);
        m_NextGo.SetActive(false);
        m_InfoGo.SetActive(false);
        m_TargetItem.rootObj.SetActive(false);
        m_NoEquipLabelGo.SetActive(false);
        m_CuiLianBtn.isEnabled = false;
        m_NumLabel.gameObject.SetActive(false);

        m_TargetItem.ChangeItem(null);
        m_SourceItem.ChangeItem(null);
        m_MaterialItem.ChangeItem(null);

        IconEffect.SetActive(false);
        m_TargetIconLabel.text = "";
        m_SourceIconLabel.text = "";

        MaxSprite.SetActive(false);
        m_CuiLianBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Public entry point; ClearUp runs first so no stale gem detail stays visible while Refresh
    /// rebuilds the table.
    /// </summary>
    public void Init()
    {
        ClearUp();
        Refresh();
    }

    /// <summary>
    /// The order is required, because InitLeftPanel fills m_ItemDic and m_HasDiamondDic, which
    /// SelectDefault and RefreshRedPoint then read.
    /// </summary>
    private void Refresh()
    {
        InitLeftPanel();
        SelectDefault();
        RefreshRedPoint();
    }

    /// <summary>
    /// Picks the parent to open. It takes the first parent, in dictionary enumeration order, that
    /// has an eligible gem with an affordable next step; failing that, the first parent with any
    /// eligible gem; failing that, the table's first child. Example: with parents A (no gem), B
    /// (gem, not affordable) and C (gem, affordable), C opens; if C were not affordable, B would
    /// open.
    /// </summary>
    private void SelectDefault()
    {
        // GetChild(0) throws if the table has no children, which happens when vEquipPoint is
        // empty.
        GameObject defaultTable = m_DiamandCuiLianTable.transform.GetChild(0).gameObject;
        GameObject can_FirstOpen = null;
        GameObject can_LeastOpen = null;

        Dictionary<GameObject, bool>.Enumerator iter = m_HasDiamondDic.GetEnumerator();
        bool redPoint = false;
        while (iter.MoveNext())
        {
            if (iter.Current.Value)
            {
                if (can_LeastOpen == null)
                {
                    can_LeastOpen = iter.Current.Key;
                }

                Transform childList = iter.Current.Key.transform.Find("ChildList");
                if (childList != null)
                {
                    for (int i = 0; i < childList.childCount; ++i)
                    {
                        GameObject go = childList.GetChild(i).gameObject;
                        // Rows under an eligible parent's ChildList were registered in m_ItemDic
                        // by ResetComposeItem, so their DiamondInfo is looked up directly.
                        if (CheckComposeItemRedPoint(m_ItemDic[go]))
                        {
                            redPoint = true;
                            break;
                        }
                    }
                }

                // redPoint is never reset, but the loop breaks as soon as it is set, so it only
                // marks the parent being checked.
                if (redPoint)
                {
                    can_FirstOpen = iter.Current.Key;
                    break;
                }
            }
        }
        iter.Dispose();

        if (can_FirstOpen != null)
        {
            OnComposeParentBtnClick(can_FirstOpen);
        }
        else
        {
            if (can_LeastOpen != null)
            {
                OnComposeParentBtnClick(can_LeastOpen);
            }
            else
            {
                OnComposeParentBtnClick(defaultTable);
            }
        }
        
    }

    /// <summary>
    /// Parent markers are set first, then per-gem markers; both read the current backpack counts,
    /// which is why this also runs after each CuiLian reply.
    /// </summary>
    private void RefreshRedPoint()
    {
        CheckComposeParentRedPoint();
        CheckComposeItemRedPoint();
    }

    /// <summary>
    /// Parent names hold the equip point number set by InitLeftPanel, so TryParse recovers the
    /// point. RedPoint1 shows only when the point has eligible gems and at least one of them can
    /// pay for its next level.
    /// </summary>
    private void CheckComposeParentRedPoint()
    {
        for (int i = 0; i < m_DiamandCuiLianTable.transform.childCount; ++i)
        {
            GameObject go = m_DiamandCuiLianTable.transform.GetChild(i).gameObject;
            int nPoint = -1;
            if (int.TryParse(go.name, out nPoint))
            {
                Transform redPointGO = go.transform.Find("RedPoint1");
                if (redPointGO != null)
                {
                    redPointGO.gameObject.SetActive(false);
                    EEquipPoint ePoint = (EEquipPoint)nPoint;
                    if (!IsInlayDiamond(ePoint))
                    {
                        redPointGO.gameObject.SetActive(false);
                    }
                    else
                    {
                        List<DiamondInfo> infoList = GetInlayItemList(ePoint);
                        bool bActive = CheckComposeItemRedPoint(infoList);
                        redPointGO.gameObject.SetActive(bActive);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets each gem row's RedPoint2 from the single-gem check.
    /// </summary>
    private void CheckComposeItemRedPoint()
    {
        Dictionary<GameObject, DiamondInfo>.Enumerator iter = m_ItemDic.GetEnumerator();
        while (iter.MoveNext())
        {
            Transform trans = iter.Current.Key.transform.Find("RedPoint2");
            if (trans != null)
            {
                bool bShow = CheckComposeItemRedPoint(iter.Current.Value);
                trans.gameObject.SetActive(bShow);
            }
        }
        iter.Dispose();
    }

    /// <summary>
    /// True when the backpack holds enough of the material for the gem's next CuiLian level. Level
    /// 0 reads table row 1; level n needs rows n and n+1 to exist and takes the cost from row n+1,
    /// indexed by the gem's own DiamondLevel minus one. Example: a level-5 gem at CuiLian level 2
    /// uses row 3's DiamondLevelList[4], and needing 6 with 8 in the pack gives true. A missing
    /// row, or a negative id or count, gives false.
    /// </summary>
    bool CheckComposeItemRedPoint(DiamondInfo vInfo)
    {
        int nId = vInfo.nId;
        int nLevel = vInfo.nLevel;
        Tab_DiamondBase data = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nId);
        if (data != null)
        {
            int DiamondLevel = data.DiamondLevel;
            if (nLevel == 0)
            {
                Tab_DiamondCuiLian cuilianLevelOneData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(1);
                if (cuilianLevelOneData == null)
                    return false;

                int nItemId = cuilianLevelOneData.ItemID;
                int nNeedCount = cuilianLevelOneData.DiamondLevelList[DiamondLevel - 1];
                if (nItemId < 0 || nNeedCount < 0)
                    return false;
                int nHasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId);
                if (nNeedCount <= nHasCount)
                    return true;
            }
            else
            {
                Tab_DiamondCuiLian currentLevelData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(nLevel);
                if (currentLevelData == null)
                    return false;

                Tab_DiamondCuiLian nextLevelData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(nLevel + 1);
                if (nextLevelData == null)
                    return false;

                int nItemId = nextLevelData.ItemID;
                int nNeedCount = nextLevelData.DiamondLevelList[DiamondLevel - 1];
                if (nItemId < 0)
                    return false;
                if (nNeedCount < 0)
                    return false;

                int nHasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId);
                if (nNeedCount <= nHasCount)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Applies the single-gem rule to each entry until one passes. An entry with missing table data
    /// is skipped rather than ending the check, and an empty list gives false.
    /// </summary>
    bool CheckComposeItemRedPoint(List<DiamondInfo> infoList)
    {
        bool bShow = false;

        for (int i = 0; i < infoList.Count; ++i)
        {
            DiamondInfo dInfo = infoList[i];
            int nId = dInfo.nId;
            int nLevel = dInfo.nLevel;
            Tab_DiamondBase data = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nId);
            if (data != null)
            {
                int DiamondLevel = data.DiamondLevel;
                if (nLevel == 0)
                {
                    Tab_DiamondCuiLian cuilianLevelOneData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(1);
                    if (cuilianLevelOneData == null)
                        continue;

                    int nItemId = cuilianLevelOneData.ItemID;
                    int nNeedCount = cuilianLevelOneData.DiamondLevelList[DiamondLevel - 1];
                    if (nItemId < 0 || nNeedCount < 0)
                        continue;
                    int nHasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId);
                    if (nNeedCount <= nHasCount)
                    {
                        bShow = true;
                        break;
                    }
                }
                else
                {
                    Tab_DiamondCuiLian currentLevelData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(nLevel);
                    if (currentLevelData == null)
                        continue;

                    Tab_DiamondCuiLian nextLevelData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(nLevel + 1);
                    if (nextLevelData == null)
                        continue;

                    int nItemId = nextLevelData.ItemID;
                    int nNeedCount = nextLevelData.DiamondLevelList[DiamondLevel - 1];
                    if (nItemId < 0)
                        continue;
                    if (nNeedCount < 0)
                        continue;
                    
                    int nHasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId);
                    if (nNeedCount <= nHasCount)
                    {
                        bShow = true;
                        break;
                    }
                }
            }
        }

        return bShow;
    }
    /// <summary>
    /// Rebuilds the left table from scratch: destroys the old rows, creates one parent per
    /// vEquipPoint entry named by its point number, then adds gem rows under each eligible parent.
    /// Because all rows are new objects, the two row-keyed dictionaries are cleared first.
    /// </summary>
    private void InitLeftPanel()
    {
        m_ItemDic.Clear();
        m_HasDiamondDic.Clear();
        NGUITools.DestroyChildren(m_DiamandCuiLianTable.transform);
        //创建父节点table
        for (int i = 0; i < vEquipPoint.Count; ++i)
        {
            EEquipPoint nPoint = vEquipPoint[i];
            
            GameObject composeParent = GameObject.Instantiate<GameObject>(m_prfbMainTableItem, m_DiamandCuiLianTable.transform);
            composeParent.name = ((int)nPoint).ToString();

            // Besides setting up the row, this records the parent's entries in m_HasDiamondDic and
            // m_JiPinDic.
            ResetComposeParent(composeParent.transform, nPoint);
        }
        //更新父节点内部显示
        for (int nPoint = 0; nPoint < vEquipPoint.Count; ++nPoint)
        {
            EEquipPoint ePoint = vEquipPoint[nPoint];
            if (IsInlayDiamond(ePoint))
            {
                Transform composeParent = m_DiamandCuiLianTable.transform.Find(((int)ePoint).ToString()); ;
                if (composeParent == null) continue;
                Transform childList = composeParent.Find("ChildList");
                if (childList!=null)
                {
                    List<DiamondInfo> infoList = GetInlayItemList(ePoint);
                    if (infoList != null && infoList.Count != 0)
                    {
                        for (int i = 0; i < infoList.Count; ++i)
                        {
                            DiamondInfo dInfo = infoList[i];
                            // The first gem reuses the ChildList's template row and later gems
                            // clone it, so each ChildList must hold at least one child.
                            ResetComposeItem(childList, dInfo, (i == 0) ? true : false);
                        }
                    }
                }
            }
        }

        // Layout runs only after every row exists, so the table and scroll view use the final
        // sizes.
        m_DiamandCuiLianTable.Reposition();
        m_ScrollView.ResetPosition();
    }

    /// <summary>
    /// Fills the right panel for CurrentDiamondInfo. Percent labels are the level times 5, so level
    /// 3 shows 15% now and 20% next. A bonus is the base value times the level's AttrValueList
    /// entry divided by 10000 with integer division, so 200 * 550 / 10000 gives 11. With no next
    /// row or a negative next cost, the panel shows the top state: both icons at the current level,
    /// MaxSprite shown and the button hidden.
    /// </summary>
    void InitCuiLianPanel()
    {
        if (CurrentDiamondInfo == null)
            return;

        int nId = CurrentDiamondInfo.nId;
        int nLevel = CurrentDiamondInfo.nLevel;
        if (nId < 0 || nLevel < 0)
            return;

        Tab_DiamondBase data = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nId);
        if (data == null)
            return;

        // Only the gem's first attribute is shown.
        int nAttrId = data.AttributeIDList[0];
        int nAttrValue = data.AttributeValueList[0];

        // SetType picks an AttrValueList entry and DiamondLevel picks a DiamondLevelList entry;
        // both are used 1-based, hence the minus one below.
        int nSpayType = data.SetType;
        int nDiamondLevel = data.DiamondLevel;
        string desc = null;

        // These parts are shown before the level checks; the top-level branches below hide the
        // button again and show MaxSprite.
        m_CurrGo.SetActive(true);
        m_NextGo.SetActive(true);
        m_InfoGo.SetActive(true);
        m_TargetItem.rootObj.SetActive(true);
        IconEffect.SetActive(true);
        m_CuiLianBtn.gameObject.SetActive(true);
        MaxSprite.gameObject.SetActive(false);
        // Level 0 has no table row of its own, so it shows a +0 bonus, and its next step, target
        // icon, cost and button all come from row 1.
        if (nLevel == 0)
        {
            Tab_DiamondCuiLian Level1Data = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(1);
            if (Level1Data == null)
                return;

            int nCuilianAttrValue = Level1Data.AttrValueList[nSpayType - 1];
            int nItemId = Level1Data.ItemID;
            int nNeedCount = Level1Data.DiamondLevelList[nDiamondLevel - 1];
            if (nItemId < 0 || nNeedCount < 0)
                return;

            // CurrentLv
            desc = string.Format("[455B6DFF]{0}[-][3B6AADFF]+{1}[-]", StrDictionary.GetSimpleString(nAttrId), 0);
            UIManager.SetLabel(m_CurrentLevel, "0%");
            UIManager.SetLabel(m_CurrentAttr, desc);

            // NextLv
            desc = string.Format("[455B6DFF]{0}[-][3B6AADFF]+{1}[-]", StrDictionary.GetSimpleString(nAttrId), nAttrValue * nCuilianAttrValue / 10000);
            UIManager.SetLabel(m_NextLevel, "5%");
            UIManager.SetLabel(m_NextAttr, desc);

            CItem targetTtem = new CItem();
            targetTtem.ItemId = nId;
            targetTtem.CuiLianLevel = 1;
            m_TargetItem.ChangeItem(targetTtem);
            m_TargetItem.SetShowGetWay(false);

            CItem sourceTtem = new CItem();
            sourceTtem.ItemId = nId;
            sourceTtem.CuiLianLevel = 0;
            m_SourceItem.ChangeItem(sourceTtem);
            m_SourceItem.SetShowGetWay(false);

            CItem materialItem = new CItem();
            materialItem.ItemId = nItemId;
            m_MaterialItem.ChangeItem(materialItem);

            int nHasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId);
            // The count is red when short and white otherwise, and the button is enabled only when
            // the pack covers the cost: 3/5 is red and disabled, 5/5 is white and enabled.
            m_NumLabel.text = string.Format((nHasCount < nNeedCount) ? "[ff0000]{0}[-]/{1}" : "[ffffff]{0}[-]/{1}", nHasCount, nNeedCount);
            m_CuiLianBtn.isEnabled = (nHasCount >= nNeedCount);
            m_NumLabel.gameObject.SetActive(true);

            m_TargetIconLabel.text = string.Format("{0}%", (nLevel + 1) * 5);
            m_SourceIconLabel.text = string.Format("{0}%", nLevel * 5);
        }
        else
        {
            // For level n, row n gives the current bonus, and row n+1 gives the next bonus and the
            // cost.
            Tab_DiamondCuiLian currentLevelData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(nLevel);
            if (currentLevelData == null)
                return;

            int nCuilianAttrValue = currentLevelData.AttrValueList[nSpayType - 1];

            //CurrentLv
            desc = string.Format("[455B6DFF]{0}[-][3B6AADFF]+{1}[-]", 
                StrDictionary.GetSimpleString(nAttrId), 
                nAttrValue * nCuilianAttrValue / 10000);
            UIManager.SetLabel(m_CurrentLevel, string.Format("{0}%", nLevel * 5));
            UIManager.SetLabel(m_CurrentAttr, desc);

            Tab_DiamondCuiLian nextLevelData = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(nLevel + 1);
            // No next row means the top level: source and target icons both stay at the current
            // level.
            if (nextLevelData == null)
            {
                //NextLv
                UIManager.SetLabel(m_NextLevel, string.Format("{0}", StrDictionary.GetSimpleString(1663361)));
                UIManager.SetLabel(m_NextAttr, string.Format("[455B6DFF]{0}[-]", StrDictionary.GetSimpleString(1663362)));

                CItem targetTtem = new CItem();
                targetTtem.ItemId = nId;
                targetTtem.CuiLianLevel = nLevel;
                m_TargetItem.ChangeItem(targetTtem);
                m_TargetItem.SetShowGetWay(false);

                CItem sourceTtem = new CItem();
                sourceTtem.ItemId = nId;
                sourceTtem.CuiLianLevel = nLevel;
                m_SourceItem.ChangeItem(sourceTtem);
                m_SourceItem.SetShowGetWay(false);

                CItem materialItem = new CItem();
                // In the top state the material slot shows the current row's item, and no count is
                // shown.
                materialItem.ItemId = currentLevelData.ItemID;
                m_MaterialItem.ChangeItem(materialItem);

                m_CuiLianBtn.isEnabled = false;
                m_NumLabel.gameObject.SetActive(false);

                m_TargetIconLabel.text = string.Format("{0}%", nLevel * 5);
                m_SourceIconLabel.text = string.Format("{0}%", nLevel * 5);

                m_CuiLianBtn.gameObject.SetActive(false);
                MaxSprite.SetActive(true);
            }
            else
            {
                int nNextCuilianAttrValue = nextLevelData.AttrValueList[nSpayType - 1];
                int nNextItemId = nextLevelData.ItemID;
                int nNextNeedCount = nextLevelData.DiamondLevelList[nDiamondLevel - 1];

                // A negative cost in the next row is treated as the top level too.
                if (nNextNeedCount < 0)
                {
                    //NextLv
                    UIManager.SetLabel(m_NextLevel, string.Format("{0}", StrDictionary.GetSimpleString(1663361)));
                    UIManager.SetLabel(m_NextAttr, string.Format("[455B6DFF]{0}[-]", StrDictionary.GetSimpleString(1663362)));

                    CItem topTargetTtem = new CItem();
                    topTargetTtem.ItemId = nId;
                    topTargetTtem.CuiLianLevel = nLevel;
                    m_TargetItem.ChangeItem(topTargetTtem);
                    m_TargetItem.SetShowGetWay(false);

                    CItem topSourceTtem = new CItem();
                    topSourceTtem.ItemId = nId;
                    topSourceTtem.CuiLianLevel = nLevel;
                    m_SourceItem.ChangeItem(topSourceTtem);
                    m_SourceItem.SetShowGetWay(false);

                    CItem topMaterialItem = new CItem();
                    topMaterialItem.ItemId = currentLevelData.ItemID;
                    m_MaterialItem.ChangeItem(topMaterialItem);

                    m_CuiLianBtn.isEnabled = false;
                    m_NumLabel.gameObject.SetActive(false);

                    m_TargetIconLabel.text = string.Format("{0}%", nLevel * 5);
                    m_SourceIconLabel.text = string.Format("{0}%", nLevel * 5);

                    m_CuiLianBtn.gameObject.SetActive(false);
                    MaxSprite.SetActive(true);

                    return;
                }

                // NextLv
                desc = string.Format("[455B6DFF]{0}[-][3B6AADFF]+{1}[-]", StrDictionary.GetSimpleString(nAttrId), nAttrValue * nNextCuilianAttrValue / 10000);
                UIManager.SetLabel(m_NextLevel, string.Format("{0}%", (nLevel + 1) * 5));
                UIManager.SetLabel(m_NextAttr, desc);

                CItem targetTtem = new CItem();
                targetTtem.ItemId = nId;
                targetTtem.CuiLianLevel = nLevel + 1;
                m_TargetItem.ChangeItem(targetTtem);
                m_TargetItem.SetShowGetWay(false);

                CItem sourceTtem = new CItem();
                sourceTtem.ItemId = nId;
                sourceTtem.CuiLianLevel = nLevel;
                m_SourceItem.ChangeItem(sourceTtem);
                m_SourceItem.SetShowGetWay(false);

                CItem materialItem = new CItem();
                materialItem.ItemId = nNextItemId;
                m_MaterialItem.ChangeItem(materialItem);

                // The cost is checked against the next row's item, which can differ from the
                // current row's item.
                int nHasCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nNextItemId);

                m_NumLabel.text = string.Format((nHasCount < nNextNeedCount) ? "[ff0000]{0}[-]/{1}" : "[ffffff]{0}[-]/{1}", nHasCount, nNextNeedCount);
                m_CuiLianBtn.isEnabled = ( nHasCount >= nNextNeedCount );
                m_NumLabel.gameObject.SetActive(true);

                m_TargetIconLabel.text = string.Format("{0}%", (nLevel+1) * 5);
                m_SourceIconLabel.text = string.Format("{0}%", nLevel * 5);
            }
        }
    }

    /// <summary>
    /// Sets up one parent row: the equip point name, an arrow shown only when the point has
    /// eligible gems, the click handler, and its entries in m_HasDiamondDic and m_JiPinDic, each
    /// added only if absent.
    /// </summary>
    private void ResetComposeParent(Transform trans, EEquipPoint nPoint)
    {
        Transform tNamel = trans.Find("Name");
        if (tNamel != null)
        {
            string pointStr = Utils.GetEquipPointStr((int)nPoint);
            UIManager.SetLabel(tNamel.GetComponent<UILabel>(), pointStr);
        }

        bool bDiamond = IsInlayDiamond(nPoint);
        Transform tArrow = trans.Find("Arrow");
        if (tArrow != null)
        {
            tArrow.gameObject.SetActive(bDiamond);
        }

        GameObject go = trans.gameObject;
        UIEventListener.Get(go).onClick = OnComposeParentBtnClick;

        if (!m_HasDiamondDic.ContainsKey(go))
        {
            if (bDiamond)
            {
                m_HasDiamondDic.Add(go, true);
            }
            else
            {
                m_HasDiamondDic.Add(go, false);
            }
        }

        if (!m_JiPinDic.ContainsKey(trans.gameObject))
        {
            m_JiPinDic.Add(go, GetDiamondIdByEquipPoint(nPoint));
        }
    }

    /// <summary>
    /// Fills a gem row with the item name and CuiLian level, registers it in m_ItemDic and hooks
    /// its click. Nothing happens when Tab_CommonItem has no row for the id. With bNew, template
    /// child 0 itself is used; otherwise child 0 is cloned into the list.
    /// </summary>
    private void ResetComposeItem(Transform list, DiamondInfo info, bool bNew = false)
    {
        
        int nDiamondId = info.nId;
        Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById(nDiamondId);
        if (data == null)
            return;

        GameObject child = null;
        if (bNew)
        {
            child = list.GetChild(0).gameObject;
        }
        else
        {
            child = GameObject.Instantiate<GameObject>(list.GetChild(0).gameObject, list);
        }

        // The row is named by gem id, so two gems with the same id on one point give rows with the
        // same name; m_ItemDic tells them apart by object, not by name.
        child.name = nDiamondId.ToString();
        Transform nameTrans = child.transform.Find("Name");
        if (nameTrans != null)
        {
            UIManager.SetLabel(nameTrans.GetComponent<UILabel>(), data.Name);
        }

        Transform lvTrans = child.transform.Find("Level");
        if (lvTrans != null)
        {
            UIManager.SetLabel(lvTrans.GetComponent<UILabel>(), info.nLevel.ToString());
        }

        if (!m_ItemDic.ContainsKey(child))
        {
            m_ItemDic.Add(child, info);
        }

        UIEventListener.Get(child).onClick = OnComposeItemBtnClick;
    }

    /// <summary>
    /// Collapses and unhighlights every parent and returns go's index among the table's children,
    /// or 0 when go is not one of them.
    /// </summary>
    int SetAllParentChildFalse(GameObject go)
    {
        int result = 0;

        for (int i = 0; i < m_DiamandCuiLianTable.transform.childCount; ++i)
        {
            Transform trans = m_DiamandCuiLianTable.transform.GetChild(i);
            if (trans != null)
            {
                SetComposeParentActive(trans, false, false);

                if (trans.gameObject == go)
                {
                    result = i;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// bActive drives the highlight and the arrow flip, while bHasDiamond alone decides whether the
    /// child list shows; the grid is repositioned only when the list opens.
    /// </summary>
    private void SetComposeParentActive(Transform trans, bool bActive, bool bHasDiamond)
    {
        Transform child = trans.Find("ChildList");
        if (child != null)
        {
            child.gameObject.SetActive(bHasDiamond);
            if (bHasDiamond)
            {
                UIGrid grid =  child.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
            }
        }
            

        child = trans.Find("HeightLight");
        if (child != null)
            child.gameObject.SetActive(bActive);

        child = trans.Find("Arrow");
        if (child != null)
            child.GetComponent<UISprite>().flip = bActive ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;
    }

    /// <summary>
    /// True when the first matching equipment on this point has at least one unlocked slot holding
    /// a gem whose Tab_DiamondBase DiamondLevel is 4 or more. Each slot that is empty, unknown,
    /// locked or below level 4 is counted, and the result is false if every slot is counted.
    /// Example: three slots, one locked, one level 3 and one level 5, count 2 of 3, so true. No
    /// matching equipment, or a null or empty SlotArray, gives false.
    /// </summary>
    bool IsInlayDiamond(EEquipPoint nPoint)
    {
        bool bHave = false;
        int nEquipIndex = 0;
        for (int i = 0; i < m_equipList.Count; ++i)
        {
            CItem equip = m_equipList[i];
            EEquipPoint ePoint = (EEquipPoint)m_inlayData.AdjustEquipPoint(equip);

            // 是可以镶嵌装备 并且 是相对应部位
            if (ePoint != EEquipPoint.Max && ePoint == nPoint)
            {
                bHave = true;
                nEquipIndex = i;
                break;
            }
        }

        if (bHave)
        { 
            // 取得对应部位镶嵌装备信息
            List<int> SlotArray = m_inlayData.m_Data[(int)nPoint].SlotArray;
            if (SlotArray == null || SlotArray.Count <= 0)
                return false;
            int nCount = 0;
            for (int slotIndex = 0; slotIndex < SlotArray.Count; ++slotIndex)
            {
                int nDiamondId = SlotArray[slotIndex];
                // Slot locking is checked on the equipment found above, with null passed as the
                // last argument.
                bool bLock = !InlayData.IsSlotUnLock(m_equipList[nEquipIndex], (int)nPoint, slotIndex, null);
                Tab_DiamondBase data = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nDiamondId);
                if (data == null || bLock)
                {
                    ++nCount;
                }
                else 
                {
                    if (data.DiamondLevel < 4)
                    {
                        ++nCount;
                    }
                }
            }

            if (nCount == SlotArray.Count)
                return false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the DiamondInfo list for one equip point. It uses the same eligibility rule as
    /// IsInlayDiamond plus a positive gem id, and pairs each slot with the CuiLian level at the
    /// same index of CuiLianArray. It returns an empty list when no equipment matches, and null
    /// when either array is null or empty.
    /// </summary>
    List<DiamondInfo> GetInlayItemList(EEquipPoint nPoint)
    {
        List<DiamondInfo> infoList = new List<DiamondInfo>();
        bool bHave = false;
        int nEquipIndex = 0;
        for (int i = 0; i < m_equipList.Count; ++i)
        {
            CItem equip = m_equipList[i];
            EEquipPoint ePoint = (EEquipPoint)m_inlayData.AdjustEquipPoint(equip);

            // 是可以镶嵌装备 并且 是相对应部位
            if (ePoint != EEquipPoint.Max && ePoint == nPoint)
            {
                bHave = true;
                nEquipIndex = i;
                break;
            }
        }

        if (bHave)
        {
            // 取得对应部位镶嵌装备信息
            List<int> SlotArray = m_inlayData.m_Data[(int)nPoint].SlotArray;
            List<int> CuiLianArray = m_inlayData.m_Data[(int)nPoint].CuiLianArray;
            if (SlotArray == null || SlotArray.Count <= 0)
                return null;
            if (CuiLianArray == null || CuiLianArray.Count <= 0)
                return null;

            for (int slotIndex = 0; slotIndex < SlotArray.Count; ++slotIndex)
            {
                int nDiamondId = SlotArray[slotIndex];
                // CuiLianArray is read by slot index in parallel to SlotArray, so it must be at
                // least as long.
                int nCuiLianLevel = CuiLianArray[slotIndex];
                bool bLock = !InlayData.IsSlotUnLock(m_equipList[nEquipIndex], (int)nPoint, slotIndex, null);
                if (nDiamondId > 0 && !bLock)
                { 
                    Tab_DiamondBase data = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nDiamondId);
                    if (data != null)
                    {
                        if (data.DiamondLevel >= 4)
                        {
                            DiamondInfo info = new DiamondInfo(nDiamondId, nCuiLianLevel, (int)nPoint, slotIndex);
                            infoList.Add(info);
                        }
                    }
                }
            }

            // Sorting puts the row chosen by a parent click, child 0, first in CompareTo order.
            infoList.Sort(CompareTo);
        }

        return infoList;
    }

    /// <summary>
    /// Sorts by gem id descending, then by CuiLian level descending: (id 5, lv 2), (id 3, lv 1),
    /// (id 5, lv 4) end up as (5,4), (5,2), (3,1).
    /// </summary>
    int CompareTo(DiamondInfo vInfo1, DiamondInfo vInfo2)
    {
        int nId1 = vInfo1.nId;
        int nId2 = vInfo2.nId;

        int nLv1 = vInfo1.nLevel;
        int nLv2 = vInfo2.nLevel;

        if (nId1 != nId2)
        {
            return nId1 > nId2 ? -1 : 1;
        }

        if (nLv1 != nLv2)
        {
            return nLv1 > nLv2 ? -1 : 1;
        }

        return 0;
    }

    /// <summary>
    /// A reply is applied only when its gem id, equip point and slot all match the shown gem. The
    /// level is written into the shared DiamondInfo, so the matching row in m_ItemDic sees it too,
    /// and then the panel is redrawn.
    /// </summary>
    private void RefreshDiamondInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret vMsg)
    {
        if (CurrentDiamondInfo.nId != vMsg.DiamondId || CurrentDiamondInfo.nPoint != vMsg.EquipPoint || CurrentDiamondInfo.nSlotIndex != vMsg.SlotIndex)
            return;

        CurrentDiamondInfo.nLevel = vMsg.Level;
        InitCuiLianPanel();
    }

    /// <summary>
    /// A negative id empties the preview slot; any other id shows that item at CuiLian level 20.
    /// The quality effect and quality icon are hidden in both cases.
    /// </summary>
    void RefreshJiPinPreview(int nItemId)
    {
        if (m_JiPinItem == null)
            return;

        CItem item = new CItem();

        if (nItemId < 0)
        {
            m_JiPinItem.ChangeItem(null);
            m_JiPinItem.ClearQualityEffect();
            m_JiPinItem.m_QualityIcon.gameObject.SetActive(false);
        }
        else
        {
            item.ItemId = nItemId;
            item.CuiLianLevel = 20;
            m_JiPinItem.ChangeItem(item);
            m_JiPinItem.ClearQualityEffect();
            m_JiPinItem.m_QualityIcon.gameObject.SetActive(false);
            m_JiPinItem.SetShowGetWay(false);
        }
    }

    /// <summary>
    /// Picks the preview item id from the first entry of the point's SlotTypeList: 1 and 2 map to
    /// fixed ids, and any other value, or a missing row, gives -1.
    /// </summary>
    int GetDiamondIdByEquipPoint(EEquipPoint nPoint)
    {
        Tab_DiamondSet data = DataInstance<Tab_DiamondSet>.Instance.GetDataById((int)nPoint);
        if (data == null)
        {
            return -1;
        }
        else
        {
            switch (data.SlotTypeList[0])
            {
                case 1:
                    return 109000009;
                case 2:
                    return 109100009;
                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// Toggles a parent. ClearUp and SetAllParentChildFalse first reset the right panel and
    /// collapse every parent. A parent other than m_LastClickGo then opens: with no eligible gem
    /// the no-equipment label shows, otherwise the view scrolls and the first gem is selected.
    /// Clicking the open parent again leaves everything collapsed and empties the preview. Because
    /// InitLeftPanel creates new row objects, the first click after a refresh always opens.
    /// </summary>
    void OnComposeParentBtnClick(GameObject go)
    {
        ClearUp();

        int nIndex = SetAllParentChildFalse(go);
        if (go != null && m_HasDiamondDic.ContainsKey(go))
        {
            bool bHasDiamond = m_HasDiamondDic[go];
            if (m_LastClickGo != go)
            {
                SetComposeParentActive(go.transform, true, bHasDiamond);

                RefreshJiPinPreview(m_JiPinDic[go]);

                if (!bHasDiamond)
                {
                    m_NoEquipLabelGo.SetActive(true);
                }
                else
                {
                    // The offset grows by 62 for each row before this parent, so index 3 gives
                    // 186.
                    UIManager.SetScrollViewOffset(m_ScrollView, nIndex * 62, true);
                    // Child 0 of ChildList holds the first gem in CompareTo order, as filled by
                    // ResetComposeItem.
                    GameObject diamondGo = go.transform.Find("ChildList").GetChild(0).gameObject;
                    OnComposeItemBtnClick(diamondGo);
                }
            }
            else
            {
                RefreshJiPinPreview(-1);
            }
        }

        m_DiamandCuiLianTable.Reposition();

        // The parent is stored or cleared here so that the next click on the same parent toggles
        // it back.
        if (m_LastClickGo == go)
        {
            m_LastClickGo = null;
        }
        else
        {
            m_LastClickGo = go;
        }
        //添加这句是为了防止，最后的table是打开的，导致滑动条无法拉到最上面
        m_ScrollView.RestrictWithinBounds(true);
    }

    /// <summary>
    /// Marks the clicked row as selected by disabling its button and re-enabling the previous one,
    /// then draws its gem. A row missing from m_ItemDic keeps the previous CurrentDiamondInfo.
    /// </summary>
    void OnComposeItemBtnClick(GameObject go)
    {
        if (m_LastClickButton != null)
        {
            m_LastClickButton.isEnabled = true;
        }

        UIButton attrButton = go.GetComponent<UIButton>();
        if (attrButton != null)
        {
            attrButton.isEnabled = false;
            m_LastClickButton = attrButton;
        }

        if (m_ItemDic.ContainsKey(go))
        {
            CurrentDiamondInfo = m_ItemDic[go];
        }

        InitCuiLianPanel();
    }

    public void OnHelpBtnClick()
    {
        // Literal backslash-n sequences in the help text are turned into real line breaks before
        // display.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{4604}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{4603}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Sends the shown gem's id, current level, equip point and slot. The panel changes only when
    /// the reply arrives through OnCuiLianSuccess. The button is enabled only by InitCuiLianPanel,
    /// which returns early while CurrentDiamondInfo is null.
    /// </summary>
    public void OnCuiLianBtnClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondCuiLian_Ask vMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondCuiLian_Ask();
        vMsg.DiamondId = CurrentDiamondInfo.nId;
        vMsg.Level = CurrentDiamondInfo.nLevel;
        vMsg.EquipPoint = CurrentDiamondInfo.nPoint;
        vMsg.SlotIndex = CurrentDiamondInfo.nSlotIndex;
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// Redraws the shown gem, then refreshes both red-point layers because material counts may have
    /// changed, and plays the effect under EffectParent.
    /// </summary>
    private void OnCuiLianSuccess(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret vMsg)
    {
        RefreshDiamondInfo(vMsg);
        RefreshRedPoint();

        EffectManager.Instance.CreateEffect(EffectName, EffectParent, 0, EffectName, 2000);
    }
}
