/*
 * A popup that lists bag items eligible for the parent compound panel's current type and puts the
 * clicked one into a given slot. Init rebuilds the grid from GetEquipList, making one
 * PetEquipTableItem row per item. A row click goes straight to ConfirmPutIn, which fills the slot,
 * refreshes the parent's rate and breathing effects, and closes the popup with its animation.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetSelectEquipListPanel : ComponentBase
{
    public UIScrollView m_scrollView;
    public UIGrid m_grid;
    public GameObject m_prfbTableItem;
    private CItemContainer m_backPack;
    public Games.Item.CItem m_equipInfo;

    /// <summary>
    /// Sorts by descending Id. For x.Id 3 and y.Id 7 the result is 4, which is positive, so x is
    /// placed after y.
    /// </summary>
    class SortByItemId : Comparer<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>
    {
        public override int Compare(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem x, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem y)
        {
            return (y.Id - x.Id);
        }
    }
    private PetEquipItemInfo m_equipItemInfo;
    private PetEquipCompoundPanel m_parentPanel;
    private PetEquipTableItem m_currentTableItem;
    
    public override void Awake()
    {
        SetAttributes();
    }
    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_scrollView = attrList.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_grid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_prfbTableItem = attrList.m_lstGameObj[2];
        attrList.m_lstGameObj[3].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));

        // The component is attached to the prefab itself, so every clone made by
        // NGUITools.AddChild already carries it.
        CheckAndAddComp<PetEquipTableItem>(m_prfbTableItem);
    }
    public override void Dispose()
    {
        m_scrollView = null;
        m_grid = null;
        m_prfbTableItem = null;
    }
    private static global::ShenShouData ShenShouData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.ShenShouData;
        }
    }

    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The close animation runs first; the root is deactivated only in its completion callback.
        UIAnimationUtil.CommonCloseUI(rootObj, OnCloseFinished);
    }

    private void OnCloseFinished()
    {
        rootObj.SetActive(false);
    }

    /// <summary>
    /// Collects bag entries that match the compound type and are not already in one of the parent's
    /// slots, then sorts them. Null entries and Ids with no Tab_ShenShouEquipBase row are skipped.
    /// </summary>
    public static List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> GetEquipList(PetEquipCompoundPanel vCompoundPanel, bool bExlusiveBindEquip)
    {
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> lst = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem>();
        Tab_ItemCompoundType compoundType = vCompoundPanel.GetEquipCompoundType();

        foreach (var item in ShenShouData.ShenShouBagList)
        {
            if (item == null)
            {
                continue;
            }
            var equip = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(item.Id);
            if (equip == null)
            {
                continue;
            }

            // Type 501 takes 2-star quality-5 items, and type 502 takes 3-star quality-5 items.
            // Any other type ID gives an empty list.
            if (compoundType.ID == 501 && item.StarCount == 2 && equip.Quality == 5)
            {
                CheckAddEquip(lst, vCompoundPanel, item, bExlusiveBindEquip);
            }
            if (compoundType.ID == 502 && item.StarCount == 3 && equip.Quality == 5)
            {
                CheckAddEquip(lst, vCompoundPanel, item, bExlusiveBindEquip);
            }
        }
        lst.Sort(new SortByItemId());
        return lst;
    }
    private static void CheckAddEquip(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> lst, PetEquipCompoundPanel vParent, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vCItem, bool bExlusiveBindEquip)
    {
        // Skips items already placed in a slot of the parent, so the same item cannot fill two
        // slots.
        if (!vParent.IsThisEquipInSlot(vCItem))
        {
            lst.Add(vCItem);
        }
    }

    public void Init(PetEquipCompoundPanel vParent, PetEquipItemInfo vEquipItemInfo)
    {
        m_parentPanel = vParent;
        m_equipItemInfo = vEquipItemInfo;
        m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;

        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem> equipList = GetEquipList(vParent, false);

        // Old rows are destroyed first, so reopening the popup shows the current bag instead of
        // adding more rows.
        NGUITools.DestroyChildren(m_grid.transform);

        for (int i = 0; i < equipList.Count; i++)
        {
            GameObject itemGo = NGUITools.AddChild(m_grid.gameObject, m_prfbTableItem);
            itemGo.SetActive(true);

            PetEquipTableItem item = CheckAndAddComp<PetEquipTableItem>(itemGo);
            if (item != null)
            {
                item.Selected = false;
                // The click handler is assigned rather than added, so each row has exactly this
                // one listener.
                UIEventListener.Get(itemGo).onClick = TableItemOnClick;
                item.Init(equipList[i]);
            }
        }

        m_grid.Reposition();
        m_scrollView.ResetPosition();

        // An empty list still opens the popup, with empty rows, and also shows tip 1565.
        if (equipList.Count == 0)
        {
            MessageTipManager.ShowTips(1565);
        }

        // Only the local list is cleared; the rows already hold their own item references from
        // Init.
        equipList.Clear();
        equipList = null;
    }

    /// <summary>
    /// The clicked row becomes m_currentTableItem, and its item is put in at once with no
    /// confirmation.
    /// </summary>
    private void TableItemOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }

        PetEquipTableItem item = CheckAndAddComp<PetEquipTableItem>(vGo);
        if (item == null)
        {
            return;
        }

        m_currentTableItem = item;
        ConfirmPutIn();
    }
    
    /// <summary>
    /// The slot is filled before UpdateRate and SyncAllBreathing run, so both see the new item.
    /// </summary>
    private void ConfirmPutIn()
    {
        m_equipItemInfo.SetSate(PetEquipItemInfo.EState.Item, m_currentTableItem.m_equipInfo);
        m_parentPanel.UpdateRate();
        m_parentPanel.SyncAllBreathing();
        CloseBtnOnClick();
    }
    /// <summary>
    /// Cancelling only closes the popup, and the slot is left unchanged.
    /// </summary>
    private void CanelPutIn()
    {
        CloseBtnOnClick();
    }
}
