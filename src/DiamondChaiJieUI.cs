/*
 * Builds a diamond dismantling screen. A left-hand table holds one backpack group and one group
 * per equipment point that has diamond slots, and each group expands into rows for the diamonds
 * that pass the filters in GetDiamondInBagList or GetInlayItemList. Clicking a group collapses all
 * groups, expands the chosen one and auto-selects its first row. Selecting a row stores its
 * DiamondInfo in CurrentDiamondInfo, and InitChaiJiePanel then fills the target, source and up to
 * two material slots. The confirm panel sends a request built from CurrentDiamondInfo, and the
 * success event rebuilds everything through Refresh.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;
using Games.LogicObj;
using Games.Item;
using Shark;
using ixlavo.hotfix;

public class DiamondChaiJieUI : ComponentBase
{
    /// <summary>
    /// Describes one dismantle candidate. Bag diamonds carry their item guid, with point and slot
    /// set to -1. Inlaid diamonds carry their equipment point and slot index, with guid -1. The
    /// confirm request forwards all five fields either way.
    /// </summary>
    public struct DiamondInfo
    {
        public int nId;
        public int nLevel;
        public int nPoint;
        public int nSlotIndex;
        public long lGuid;
        public DiamondInfo(int id, int level, int point, int slotIndex, long guid)
        {
            nId = id;
            nLevel = level;
            nPoint = point;
            nSlotIndex = slotIndex;
            lGuid = guid;
        }

        /// <summary>
        /// Sets every field to -1, the same marker the list builders use for fields that do not
        /// apply.
        /// </summary>
        public void Clear()
        {
            nId = -1;
            nLevel = -1;
            nPoint = -1;
            nSlotIndex = -1;
            lGuid = -1;
        }
    }

    private UITable                                 m_DiamandChaiJieTable;
    private UIScrollView                            m_ScrollView;
    private GameObject                              m_prfbMainTableItem;
    private UIItemCtrl                              m_TargetItem;
    private UIItemCtrl                              m_SourceItem;
    private UIItemCtrl[]                            m_MaterialItem;
    private GameObject                              m_ChaiJieConfirmPanel;
    private UIItemCtrl                              m_SourceItem_Confirm;
    private UIItemCtrl[]                            m_Material_Confirm;
    private GameObject                              EffectParent;

    private UILabel                                 m_Info1;
    private UILabel[]                               m_NumLabel;
    private UILabel                                 m_Info_Confirm;
    private UILabel                                 m_TargetLevelLabel;
    private UIButton                                m_ChaiJieBtn;

    /// <summary>
    /// Holds the equipment points whose Tab_DiamondSet row has at least one slot, in ascending
    /// index order; this order decides the order of the groups in the table.
    /// </summary>
    private List<EEquipPoint>                       vEquipPoint;
    /// <summary>
    /// A snapshot taken once in InitVariables; Refresh reuses it rather than reading the equipment
    /// pack again.
    /// </summary>
    private List<CItem>                             m_equipList;
    private InlayData                               m_inlayData;

    /// <summary>
    /// Remembers the group that is currently expanded, so a second click on the same group
    /// collapses it instead of reopening it.
    /// </summary>
    private GameObject                              m_LastClickGo;
    /// <summary>
    /// Holds the row whose button was disabled to mark the selection; it is re-enabled when another
    /// row is picked.
    /// </summary>
    private UIButton                                m_LastClickButton;
    /// <summary>
    /// Stays all zeros until a row is picked; InitChaiJiePanel treats an nId of zero or less as no
    /// selection.
    /// </summary>
    private DiamondInfo                             CurrentDiamondInfo;
    /// <summary>
    /// Maps each row GameObject to its candidate; it is cleared on every rebuild, so lookups only
    /// succeed for the current rows.
    /// </summary>
    private Dictionary<GameObject, DiamondInfo>     m_ItemDic;
    /// <summary>
    /// Maps each group GameObject to whether it has rows. Refresh uses it to pick which group to
    /// open, and OnComposeParentBtnClick uses it to decide whether to show the group's list.
    /// </summary>
    private Dictionary<GameObject, bool>            m_HasDiamondDic;
    private string                                  EffectName;
    public override void Awake()
    {
        // InitVariables must run before InitInspector, because InitInspector writes into the
        // arrays it allocates. InitInspector must run before the next lines, because it assigns
        // the labels they use.
        InitVariables();
        
        InitInspector();

        m_Info1.text = StrDictionary.GetSimpleString(4620);
        m_Info_Confirm.text = StrDictionary.GetSimpleString(4621);
        
        // Called directly with this object's own name, so the success listener is registered now
        // instead of waiting for a later enable event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnHotFixUIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnHotFixUIDisable, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        // Enable and disable events are broadcast for every hot-fix UI, so only those naming this
        // root object are acted on.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.OnDiamondChaiJieSucc, OnChaiJieSuccess);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        // Mirrors HandleOnEnable, so the success handler is attached only between this UI's enable
        // and disable events.
        CEventManager.Instance.UnRegisterEvent(EEventType.OnDiamondChaiJieSucc, OnChaiJieSuccess);
    }

    public override void Dispose()
    {
        // Undoes the success registration and both listeners added in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnHotFixUIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnHotFixUIDisable, HandleOnDisable);
    }

    private void InitVariables()
    {
        vEquipPoint = new List<EEquipPoint>();
        Tab_DiamondSet vData = null;
        // 先把所有有钻孔的装备点筛选出来
        for (int i = 0; i < 16; i++)
        {
            vData = DataInstance<Tab_DiamondSet>.Instance.GetDataById(i);
            if (vData != null && vData.SlotNum > 0)
            {
                vEquipPoint.Add((EEquipPoint)i);
            }
        }

        m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;
        // Sorted ascending by the equipment table's Component value. IsInlayDiamond and
        // GetInlayItemList take the first item whose adjusted point matches, so this order decides
        // which item wins when two items share a point.
        m_equipList = GameManager.gameManager.PlayerDataPool.EquipPack.ItemList.OrderBy(item => item.GetEquipAttrTab.Component).ToList();
        m_ItemDic = new Dictionary<GameObject, DiamondInfo>();
        m_HasDiamondDic = new Dictionary<GameObject, bool>();
        // Each pair has two slots, filled slot by slot in InitChaiJiePanel.
        m_MaterialItem = new UIItemCtrl[2];
        m_NumLabel = new UILabel[2];
        m_Material_Confirm = new UIItemCtrl[2];
        EffectName = "UIEffect/BG_UI_baoshi_03_chaijie";
    }

    private void InitInspector()
    {
        // The indices into the AttributeList lists follow the prefab's layout. Every item control
        // gets goList[12] as its quality effect and has its button's click list replaced with its
        // own BtnOnClick.
        AttributeList vAttrList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> goList = vAttrList.m_lstGameObj;
        List<UILabel> labList = vAttrList.m_lstLabel;
        List<UIButton> btnList = vAttrList.m_lstUIButton;
        m_DiamandChaiJieTable = goList[0].GetComponent<UITable>();
        m_ScrollView = goList[1].GetComponent<UIScrollView>();
        m_prfbMainTableItem = goList[2];

        m_TargetItem = CheckAndAddComp<UIItemCtrl>(goList[3]);
        m_TargetItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_TargetItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_TargetItem.BtnOnClick));
        m_TargetItem.SetQualityEffect(goList[12]);

        m_SourceItem = CheckAndAddComp<UIItemCtrl>(goList[4]);
        m_SourceItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_SourceItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_SourceItem.BtnOnClick));
        m_SourceItem.SetQualityEffect(goList[12]);

        m_MaterialItem[0] = CheckAndAddComp<UIItemCtrl>(goList[5]);
        m_MaterialItem[0].rootObj.GetComponent<UIButton>().onClick.Clear();
        m_MaterialItem[0].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_MaterialItem[0].BtnOnClick));
        m_MaterialItem[0].SetQualityEffect(goList[12]);

        m_ChaiJieConfirmPanel = goList[6];
        m_SourceItem_Confirm = CheckAndAddComp<UIItemCtrl>(goList[7]);
        m_SourceItem_Confirm.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_SourceItem_Confirm.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_SourceItem_Confirm.BtnOnClick));
        m_SourceItem_Confirm.SetQualityEffect(goList[12]);

        m_Material_Confirm[0] = CheckAndAddComp<UIItemCtrl>(goList[8]);
        m_Material_Confirm[0].rootObj.GetComponent<UIButton>().onClick.Clear();
        m_Material_Confirm[0].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_Material_Confirm[0].BtnOnClick));
        m_Material_Confirm[0].SetQualityEffect(goList[12]);

        m_MaterialItem[1] = CheckAndAddComp<UIItemCtrl>(goList[9]);
        m_MaterialItem[1].rootObj.GetComponent<UIButton>().onClick.Clear();
        m_MaterialItem[1].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_MaterialItem[1].BtnOnClick));
        m_MaterialItem[1].SetQualityEffect(goList[12]);

        m_Material_Confirm[1] = CheckAndAddComp<UIItemCtrl>(goList[10]);
        m_Material_Confirm[1].rootObj.GetComponent<UIButton>().onClick.Clear();
        m_Material_Confirm[1].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_Material_Confirm[1].BtnOnClick));
        m_Material_Confirm[1].SetQualityEffect(goList[12]);

        EffectParent = goList[11];

        m_Info1 = labList[0];
        m_NumLabel[0] = labList[1];
        m_Info_Confirm = labList[2];
        m_TargetLevelLabel = labList[3];
        m_NumLabel[1] = labList[4];
        
        m_ChaiJieBtn = btnList[0];
        // Button 0 opens the confirm panel, button 1 confirms, and buttons 2 and 3 both close the
        // panel.
        btnList[0].onClick.Add(new EventDelegate(this.OnChaiJieBtnClick));
        btnList[1].onClick.Add(new EventDelegate(this.OnChaiJieConfirmBtnClick));
        btnList[2].onClick.Add(new EventDelegate(this.OnChaiJieCloseBtnClick));
        btnList[3].onClick.Add(new EventDelegate(this.OnChaiJieCloseBtnClick));

    }

    private void ClearUp()
    {
        m_TargetItem.rootObj.SetActive(false);
        // The dismantle button stays disabled until InitChaiJiePanel gets through all its checks
        // for a selected row.
        m_ChaiJieBtn.isEnabled = false;

        m_TargetItem.ChangeItem(null);
        m_SourceItem.ChangeItem(null);
        m_MaterialItem[0].ChangeItem(null);
        m_MaterialItem[1].ChangeItem(null);
        m_NumLabel[0].gameObject.SetActive(false);
        m_NumLabel[1].gameObject.SetActive(false);
        // The confirm panel is kept active and parked at a fixed distant local position.
        // OnChaiJieBtnClick brings it back by moving it to the origin.
        m_ChaiJieConfirmPanel.SetActive(true);
        m_ChaiJieConfirmPanel.transform.localPosition = new Vector3(5000, 5000, 0);
        m_TargetLevelLabel.gameObject.SetActive(false);
    }

    public void Init()
    {
        // ClearUp resets the right-hand panel before Refresh rebuilds the lists and opens a group.
        ClearUp();
        Refresh();
    }

    private void Refresh()
    {
        InitLeftPanel();
        // Falls back to the table's first child when no group has rows; otherwise it opens the
        // first group whose flag is true in the dictionary's enumeration.
        GameObject currentPanel = m_DiamandChaiJieTable.transform.GetChild(0).gameObject;
        foreach (var item in m_HasDiamondDic)
        {
            if (item.Value == true)
            {
                currentPanel = item.Key;
                break;
            }
        }
        OnComposeParentBtnClick(currentPanel);
    }

    private void InitLeftPanel()
    {
        // Both dictionaries are cleared together with the destroyed rows, so no stale GameObject
        // keys survive a rebuild.
        m_ItemDic.Clear();
        m_HasDiamondDic.Clear();
        NGUITools.DestroyChildren(m_DiamandChaiJieTable.transform);
        GameObject go;

        List<DiamondInfo> vBagDiamondList = GetDiamondInBagList();
        go = UnityEngine.Object.Instantiate(m_prfbMainTableItem, m_DiamandChaiJieTable.transform);
        go.name = "BackPack";
        // The backpack group's arrow and flag are true only when the bag holds at least one
        // candidate.
        ResetComposeParent(go.transform, vBagDiamondList.Count > 0);
        Transform transform = m_DiamandChaiJieTable.transform.Find("BackPack");
        if (transform != null)
        {
            Transform listTrans = transform.Find("ChildList");
            if (listTrans != null && vBagDiamondList.Count > 0)
            {
                for (int i = 0; i < vBagDiamondList.Count; i++)
                {
                    DiamondInfo vInfo = vBagDiamondList[i];
                    // Passing true for the first entry reuses the template row already inside
                    // ChildList, and later entries clone it, so the template becomes the first
                    // real row.
                    ResetComposeItem(listTrans, vInfo, i == 0);
                }
            }
        }

        for (int i = 0; i < vEquipPoint.Count; i++)
        {
            EEquipPoint vEquipPoint = this.vEquipPoint[i];
            go = UnityEngine.Object.Instantiate(m_prfbMainTableItem, m_DiamandChaiJieTable.transform);
            // Groups are named by the enum's ToString; the second loop finds them again with Find
            // using that same name.
            go.name = vEquipPoint.ToString();
            ResetComposeParent(go.transform, vEquipPoint);
        }

        for (int i = 0; i < vEquipPoint.Count; i++)
        {
            EEquipPoint point = vEquipPoint[i];
            bool bHasDiamond = IsInlayDiamond(point);
            if (bHasDiamond)
            {
                Transform parent = m_DiamandChaiJieTable.transform.Find(point.ToString());
                if (parent == null)
                {
                    continue;
                }
                Transform listTrans = parent.Find("ChildList");
                if (listTrans != null)
                {
                    // May return null when the point's slot or level data is empty, so both null
                    // and empty lists are skipped.
                    List<DiamondInfo> vIlst = GetInlayItemList(point);
                    if (vIlst != null && vIlst.Count > 0)
                    {
                        for (int j = 0; j < vIlst.Count; j++)
                        {
                            DiamondInfo vInfo = vIlst[j];
                            ResetComposeItem(listTrans, vInfo, j == 0);
                        }
                    }
                }
            }
        }

        // Repositioned once after all groups and rows exist; the scroll view then returns to its
        // start.
        m_DiamandChaiJieTable.Reposition();
        m_ScrollView.ResetPosition();
    }

    private void InitChaiJiePanel()
    {
        // Every slot is cleared first, so nothing from an earlier selection remains when this one
        // is invalid or needs fewer materials.
        m_TargetItem.ChangeItem(null);
        m_SourceItem.ChangeItem(null);
        m_MaterialItem[0].ChangeItem(null);
        m_MaterialItem[1].ChangeItem(null);
        m_NumLabel[0].gameObject.SetActive(false);
        m_NumLabel[1].gameObject.SetActive(false);
        m_SourceItem_Confirm.ChangeItem(null);
        m_Material_Confirm[0].ChangeItem(null);
        m_Material_Confirm[1].ChangeItem(null);

        int nId = CurrentDiamondInfo.nId;
        int nLevel = CurrentDiamondInfo.nLevel;
        if (nId <= 0)
        {
            return;
        }

        Tab_DiamondBase vBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nId);
        if (vBase == null)
        {
            return;
        }

        // The row is only checked for existence, so a level without a Tab_DiamondCuiLian row shows
        // nothing.
        Tab_DiamondCuiLian vCuiLian = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(nLevel);
        if (vCuiLian == null)
        {
            return;
        }
        int vLevel = vBase.DiamondLevel;
        Dictionary<int, int> vDic = new Dictionary<int, int>();

        // Adds up, per material ItemID, the amount at index DiamondLevel-1 of each CuiLian row
        // whose key is not above nLevel, skipping rows with a negative id or a zero amount. The
        // break assumes rows are enumerated in ascending key order. For example, with nLevel 2 and
        // DiamondLevel 4, rows 1 and 2 both give item 50 with amounts 3 and 5 at index 3, so
        // vDic[50] is 8.
        Dictionary<int, Tab_DiamondCuiLian> vTabDic = DataInstance<Tab_DiamondCuiLian>.Instance.GetData();
        foreach(var item in vTabDic)
        {
            if(item.Key > nLevel)
            {
                break;
            }
            int itemId = item.Value.ItemID;
            int itemNum = item.Value.DiamondLevelList[vLevel - 1];
            if (itemId >= 0 && itemNum > 0)
            {
                if (!vDic.ContainsKey(itemId))
                {
                    vDic.Add(itemId, itemNum);
                }
                else
                {
                    vDic[itemId] += itemNum;
                }
            }
        }

        // The target shows the diamond at its current CuiLian level, and the source shows the same
        // id at level 0.
        CItem tragetItem = new CItem();
        tragetItem.ItemId = nId;
        tragetItem.CuiLianLevel = nLevel;
        m_TargetItem.ChangeItem(tragetItem);
        m_TargetItem.SetShowGetWay(false);

        CItem sourceItem = new CItem();
        sourceItem.ItemId = nId;
        sourceItem.CuiLianLevel = 0;
        m_SourceItem.ChangeItem(sourceItem);
        m_SourceItem.SetShowGetWay(false);

        // The same source item object is shown in both the main panel and the confirm panel.
        m_SourceItem_Confirm.ChangeItem(sourceItem);
        m_SourceItem_Confirm.SetShowGetWay(false);
        // Materials fill slots 0 and 1 in dictionary enumeration order, each with its summed
        // amount as the count and its number label shown.
        var chaiJieDic = vDic.GetEnumerator();
        int slot = 0;
        while (chaiJieDic.MoveNext())
        {
            CItem item = new CItem();
            item.ItemId = chaiJieDic.Current.Key;
            m_MaterialItem[slot].ChangeItem(item);
            m_MaterialItem[slot].SetShowGetWay(false);
            m_MaterialItem[slot].SetCountLabel(chaiJieDic.Current.Value.ToString());
            m_NumLabel[slot].gameObject.SetActive(true);
            m_Material_Confirm[slot].ChangeItem(item);
            m_Material_Confirm[slot].SetCountLabel(chaiJieDic.Current.Value.ToString());
            m_Material_Confirm[slot].SetShowGetWay(false);
            slot++;
        }

        m_ChaiJieBtn.isEnabled = true;
        m_TargetItem.rootObj.SetActive(true);
        m_TargetLevelLabel.gameObject.SetActive(true);

        // The level label receives nLevel times five, so level 3 displays 15.
        m_TargetLevelLabel.text = StrDictionary.GetClientDictionaryString("#{1663360}", (nLevel * 5));
    }
    // 最顶层parent
    private void ResetComposeParent(Transform trans, bool bShow)
    {
        // Backpack version of the group setup: the label comes from a fixed string id, and both
        // the arrow and the dictionary flag come from bShow. The ContainsKey guard keeps the first
        // value recorded for a GameObject.
        Transform trans_label = trans.Find("Name");
        if (trans_label != null)
        {
            string str = StrDictionary.GetSimpleString(1663359);
            UIManager.SetLabel(trans_label.GetComponent<UILabel>(), str);
        }

        trans_label = trans.Find("Arrow");
        if (trans_label != null)
        {
            trans_label.gameObject.SetActive(bShow);
        }

        GameObject go = trans.gameObject;
        UIEventListener.Get(go).onClick = OnComposeParentBtnClick;
        if (!m_HasDiamondDic.ContainsKey(go))
        {
            m_HasDiamondDic.Add(go, bShow);
        }
    }
    // 各装备界面
    private void ResetComposeParent(Transform trans, EEquipPoint nPoint)
    {
        // Equipment version of the group setup: the label comes from the point's name, and the
        // arrow and flag come from IsInlayDiamond.
        Transform trans_label = trans.Find("Name");
        if (trans_label != null)
        {
            string str = Utils.GetEquipPointStr((int)nPoint);
            UIManager.SetLabel(trans_label.GetComponent<UILabel>(), str);
        }

        bool hasDiamond = IsInlayDiamond(nPoint);
        trans_label = trans.Find("Arrow");
        if (trans_label != null)
        {
            trans_label.gameObject.SetActive(hasDiamond);
        }

        GameObject go = trans.gameObject;
        UIEventListener.Get(go).onClick = OnComposeParentBtnClick;
        if (!m_HasDiamondDic.ContainsKey(go))
        {
            m_HasDiamondDic.Add(go, hasDiamond);
        }
    }

    private void ResetComposeItem(Transform list, DiamondInfo info, bool bNew = false)
    {
        // A candidate whose item id has no Tab_CommonItem row gets no row at all.
        int nId = info.nId;
        Tab_CommonItem vData = DataInstance<Tab_CommonItem>.Instance.GetDataById(nId);
        if (vData == null)
        {
            return;
        }
        GameObject go = null;
        // True reuses the template at child 0; false clones that template into the same list.
        if (bNew)
        {
            go = list.GetChild(0).gameObject;
        }
        else
        {
            go = UnityEngine.Object.Instantiate(list.GetChild(0).gameObject, list);
        }
        // Rows are named by item id, so names can repeat; lookups go through m_ItemDic by
        // GameObject, not by name.
        go.name = nId.ToString();
        Transform trans_label = go.transform.Find("Name");
        if (trans_label != null)
        {
            UIManager.SetLabel(trans_label.GetComponent<UILabel>(), vData.Name);
        }

        if (!m_ItemDic.ContainsKey(go))
        {
            m_ItemDic.Add(go, info);
        }
        UIEventListener.Get(go).onClick = OnComposeItemBtnClick;
    }

    private int SetAllParentChildFalse(GameObject go)
    {
        // Collapses every group by hiding its list, highlight and arrow flip, and returns the
        // index of go among the table's children, or 0 when it is not found.
        int idx = 0;
        for (int i = 0; i < m_DiamandChaiJieTable.transform.childCount; i++)
        {
            Transform item = m_DiamandChaiJieTable.transform.GetChild(i);
            if (item != null)
            {
                SetComposeParentActive(item, false, false);
                if (item.gameObject == go)
                {
                    idx = i;
                }
            }
        }

        return idx;
    }

    private void SetComposeParentActive(Transform trans, bool bActive, bool bHasDiamond)
    {
        // bHasDiamond controls whether the row list shows, and the grid is repositioned only when
        // it becomes visible. bActive controls the highlight and flips the arrow vertically.
        Transform trans_list = trans.Find("ChildList");
        if (trans_list != null)
        {
            trans_list.gameObject.SetActive(bHasDiamond);
            if (bHasDiamond)
            {
                UIGrid vGrid = trans_list.GetComponent<UIGrid>();
                if (vGrid != null)
                {
                    vGrid.Reposition();
                }
            }
        }
        trans_list = trans.Find("HeightLight");
        if (trans_list != null)
        {
            trans_list.gameObject.SetActive(bActive);
        }

        trans_list = trans.Find("Arrow");
        if (trans_list != null)
        {
            trans_list.GetComponent<UISprite>().flip = bActive ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;
        }
    }

    

    private bool IsInlayDiamond(EEquipPoint nPoint)
    {
        // Finds the first equipment item whose adjusted point equals nPoint, then counts the slots
        // that do not qualify: no base row, locked, a level of zero or less, or a DiamondLevel
        // below 4. It returns true only when at least one slot qualifies. For example, with three
        // slots where one unlocked slot holds a level-5 diamond at level 2 and the others are
        // empty, the count is 2 of 3, so it returns true.
        bool bGetEquip = false;
        int equipIdx = 0;
        for (int i = 0; i < m_equipList.Count; i++)
        {
            CItem equipItem = m_equipList[i];
            EEquipPoint point = (EEquipPoint)m_inlayData.AdjustEquipPoint(equipItem);
            if (point != EEquipPoint.MaxEquip && point == nPoint)
            {
                bGetEquip = true;
                equipIdx = i;
                break;
            }
        }

        if (bGetEquip)
        {
            var idList = m_inlayData.m_Data[(int)nPoint].SlotArray;
            var lvList = m_inlayData.m_Data[(int)nPoint].CuiLianArray;
            if (idList == null || idList.Count <= 0)
            {
                return false;
            }

            int diamondCount = 0;
            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];
                int lv = lvList[i];
                bool bLock = !InlayData.IsSlotUnLock(m_equipList[equipIdx], (int)nPoint, i);
                Tab_DiamondBase vBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(id);
                if (vBase == null || bLock || lv <= 0)
                {
                    diamondCount++;
                    continue;
                }
                else if (vBase.DiamondLevel < 4)
                {
                    diamondCount++;
                    continue;
                }
            }

            if (diamondCount == idList.Count)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    private List<DiamondInfo> GetDiamondInBagList()
    {
        // Keeps backpack items that are diamonds with a CuiLianLevel above zero, in backpack order
        // and unsorted.
        List<DiamondInfo> vList = new List<DiamondInfo>();
        List<CItem> vPack = GameManager.gameManager.PlayerDataPool.BackPack.ItemList;
        for (int i = 0; i < vPack.Count; i++)
        {
            CItem vItem = vPack[i];
            if (vItem.IsDiamond() && vItem.CuiLianLevel > 0)
            {
                DiamondInfo info = new DiamondInfo(vItem.ItemId, vItem.CuiLianLevel, -1, -1, vItem.ItemGuid);
                vList.Add(info);
            }
        }
        return vList;
    }

    private List<DiamondInfo> GetInlayItemList(EEquipPoint nPoint)
    {
        // Returns an empty list when no equipment sits at the point, and null when its slot or
        // level array is empty. Otherwise it keeps unlocked slots with id above 0, DiamondLevel of
        // at least 4 and a level above 0, recording the point and slot index.
        List<DiamondInfo> vList = new List<DiamondInfo>();

        bool bGetEquip = false;
        int equipIdx = 0;
        for (int i = 0; i < m_equipList.Count; i++)
        {
            CItem equipItem = m_equipList[i];
            EEquipPoint point = (EEquipPoint)m_inlayData.AdjustEquipPoint(equipItem);
            if (point != EEquipPoint.MaxEquip && point == nPoint)
            {
                bGetEquip = true;
                equipIdx = i;
                break;
            }
        }

        if (bGetEquip)
        {
            var idList = m_inlayData.m_Data[(int)nPoint].SlotArray;
            var lvList = m_inlayData.m_Data[(int)nPoint].CuiLianArray;
            if (idList == null || idList.Count <= 0)
            {
                return null;
            }
            if (lvList == null || lvList.Count <= 0)
            {
                return null;
            }
            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];
                int lv = lvList[i];
                bool bLock = !InlayData.IsSlotUnLock(m_equipList[equipIdx], (int)nPoint, i);
                if (id <= 0 || bLock)
                {
                    continue;
                }
                else
                {
                    Tab_DiamondBase vBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(id);
                    if (vBase != null && vBase.DiamondLevel >= 4 && lv > 0)
                    {
                        DiamondInfo info = new DiamondInfo(id, lv, (int)nPoint, i, -1);
                        vList.Add(info);
                    }
                }
            }

            vList.Sort(CompareTo);
        }

        return vList;
    }


    private int CompareTo(DiamondInfo vInfo1, DiamondInfo vInfo2)
    {
        // Orders candidates by id descending, then by level descending. For example, (10,2),
        // (12,1), (10,5) becomes (12,1), (10,5), (10,2).
        int nId1 = vInfo1.nId;
        int nId2 = vInfo2.nId;
        int nLevel1 = vInfo1.nLevel;
        int nLevel2 = vInfo2.nLevel;
        if (nId1 != nId2)
        {
            return nId1 > nId2 ? -1 : 1;
        }

        if (nLevel1 != nLevel2)
        {
            return nLevel1 > nLevel2 ? -1 : 1;
        }
        return 0;
    }
    // 最顶层的按钮点击
    private void OnComposeParentBtnClick(GameObject go)
    {
        // Resets the right-hand panel and collapses all groups before deciding what to open.
        ClearUp();
        int idx = SetAllParentChildFalse(go);

        if (go != null && m_HasDiamondDic.ContainsKey(go))
        {
            bool bHasDiamond = m_HasDiamondDic[go];
            // Clicking the expanded group again skips this branch, so it stays collapsed, and
            // m_LastClickGo is cleared below so the next click opens it.
            if (m_LastClickGo != go)
            {
                SetComposeParentActive(go.transform, true, bHasDiamond);
                if (!bHasDiamond)
                {
                    m_TargetItem.ChangeItem(null);
                    m_SourceItem.ChangeItem(null);
                    m_MaterialItem[0].ChangeItem(null);
                    m_MaterialItem[1].ChangeItem(null);
                }
                else
                {
                    // Scrolls by idx times 62; a group at index 3 gives an offset of 186.
                    UIManager.SetScrollViewOffset(m_ScrollView, idx * 62, true);
                    // Selects the first row, which is the reused template that ResetComposeItem
                    // filled for the first candidate.
                    GameObject itemGo = go.transform.Find("ChildList").GetChild(0).gameObject;
                    OnComposeItemBtnClick(itemGo);
                }
            }
        }

        m_DiamandChaiJieTable.Reposition();

        if (m_LastClickGo == go)
        {
            m_LastClickGo = null;
        }
        else
        {
            m_LastClickGo = go;
        }

        m_ScrollView.RestrictWithinBounds(true);
    }
    // 装备钻孔按钮
    private void OnComposeItemBtnClick(GameObject go)
    {
        // Disabling the chosen row's button marks the selection; the previously marked row is
        // re-enabled first.
        if(m_LastClickButton != null)
        {
            m_LastClickButton.isEnabled = true;
        }
        UIButton btn = go.GetComponent<UIButton>();
        if(btn != null)
        {
            btn.isEnabled = false;
            m_LastClickButton = btn;
        }

        // An unknown GameObject leaves the previous CurrentDiamondInfo in place before the panel
        // is redrawn.
        if (m_ItemDic.ContainsKey(go))
        {
            CurrentDiamondInfo = m_ItemDic[go];
        }
        InitChaiJiePanel();
    }
    // 拆解面板
    public void OnChaiJieBtnClick()
    {
        // Moves the parked confirm panel back to the origin and plays the pop animation on it.
        m_ChaiJieConfirmPanel.transform.localPosition = Vector3.zero;
        UIAnimationUtil.AddPopUIAnimation(2, m_ChaiJieConfirmPanel);
    }

    public void OnChaiJieCloseBtnClick()
    {
        // The close animation runs first, and its callback then parks the panel at the distant
        // position.
        UIAnimationUtil.CommonCloseUI(m_ChaiJieConfirmPanel, OnCloseCallBack);
    }

    private void OnCloseCallBack()
    {
        m_ChaiJieConfirmPanel.transform.localPosition = new Vector3(5000, 5000, 0);
    }

    // 拆解确认回调
    public void OnChaiJieConfirmBtnClick()
    {
        // Hides the panel at once and sends all five fields of the current candidate. Nothing
        // local changes until the success event triggers OnChaiJieSuccess.
        m_ChaiJieConfirmPanel.transform.localPosition = new Vector3(5000, 5000, 0);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondChaiJie_Ask CG_DiamondChaiJie_Ask = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondChaiJie_Ask();
        CG_DiamondChaiJie_Ask.DiamondId = CurrentDiamondInfo.nId;
        CG_DiamondChaiJie_Ask.Level = CurrentDiamondInfo.nLevel;
        CG_DiamondChaiJie_Ask.EquipPoint = CurrentDiamondInfo.nPoint;
        CG_DiamondChaiJie_Ask.SlotIndex = CurrentDiamondInfo.nSlotIndex;
        CG_DiamondChaiJie_Ask.DiamondGuid = CurrentDiamondInfo.lGuid;
        Shark.NetworkSystem.Instance.SendMessage(CG_DiamondChaiJie_Ask);
    }
    // 成功回调
    private void OnChaiJieSuccess()
    {
        // Rebuilds both panels and reopens a group before playing the effect under EffectParent,
        // with 2000 passed as the duration argument.
        Refresh();
        EffectManager.Instance.CreateEffect(EffectName, EffectParent, 0, EffectName, 2000, null);
    }
}
