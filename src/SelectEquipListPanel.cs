/*
 * A popup that lists backpack equipment eligible for the parent compound panel's current type and
 * puts the chosen piece into a slot. GetEquipList filters by equipment type, component, sect
 * requirement, jie level, star count and quality, then sorts the result. Init builds one
 * EquipTableItem row per result. Clicking a bound item opens an OK/Cancel box; any other item is
 * put in at once. ConfirmPutIn fills the slot, refreshes the parent and closes the popup.
 */
using Games.Item;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectEquipListPanel : ComponentBase
{
    private UIScrollView m_scrollView;
    private UIGrid m_grid;
    private GameObject m_prfbTableItem;
    private CItemContainer m_backPack;
    public CItem m_equipInfo;

    /// <summary>
    /// Descending by ItemId. For x 100 and y 250 the result is 150, so x is placed after y.
    /// </summary>
    class SortByItemId : Comparer<CItem>
    {
        public override int Compare(CItem x, CItem y)
        {
            return (y.ItemId - x.ItemId);
        }
    }
    private EquipItemInfo m_equipItemInfo;
    private EquipCompoundPanel m_parentPanel;
    private EquipTableItem m_currentTableItem;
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

        CheckAndAddComp<EffectTableItem>(m_prfbTableItem);
    }

    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIAnimationUtil.CommonCloseUI(rootObj, OnCloseFinished);
    }

    private void OnCloseFinished()
    {
        rootObj.SetActive(false);
    }

    /// <summary>
    /// The parent's compound type, jie level, equipment type and compound base are read once. They
    /// are then applied to every equipment item in the backpack; non-equipment items are skipped.
    /// </summary>
    public static List<CItem> GetEquipList(EquipCompoundPanel vCompoundPanel, bool bExlusiveBindEquip)
    {
        List<CItem> lst = new List<CItem>();
        Shark.Tab_EquipCompoundType compoundType = vCompoundPanel.GetEquipCompoundType();
        int jieLv = vCompoundPanel.GetPinJie();
        EquipTypeItem.EEquipType eqType = vCompoundPanel.GetEquipType();
        Shark.Tab_ItemCompoundBase itemCompoundBase = vCompoundPanel.GetItemCompoundBase();

        foreach (CItem item in GameManager.gameManager.PlayerDataPool.BackPack.ItemList)
        {
            if (!item.IsEquipMent())
            {
                continue;
            }
            // Applies only when the flag is set and the type is Normal: it skips items whose
            // RMBAttribute is above -1. Init passes false.
            if (bExlusiveBindEquip && eqType == EquipTypeItem.EEquipType.Normal)
            {
                Shark.Tab_EquipAttr tabEquipAttr = Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(item.ItemId);
                if (tabEquipAttr != null && tabEquipAttr.RMBAttribute > -1)
                {
                    continue;
                }
            }
            
            // For non-Normal types the only check is that ItemId equals RequireIDList[1]. The
            // continue bypasses every later filter, and a null compound base adds nothing.
            if (eqType != EquipTypeItem.EEquipType.Normal)
            {
                if (itemCompoundBase != null && item.ItemId == itemCompoundBase.RequireIDList[1])
                {
                    CheckAddEquip(lst, vCompoundPanel, item);
                }
                continue;
            }
            
            // Only components 0, 1, 3, 4, 5, 6 and 7 pass; component 2 and any other value are
            // skipped.
            if (item.GetEquipAttrTab.Component != 1 && item.GetEquipAttrTab.Component != 0 && item.GetEquipAttrTab.Component != 3 && item.GetEquipAttrTab.Component != 4 && item.GetEquipAttrTab.Component != 5 && item.GetEquipAttrTab.Component != 6 && item.GetEquipAttrTab.Component != 7)
            {
                continue;
            }
            // Integer division drops the last digit of MenPaiRequire. For example, 23 / 10 = 2
            // must equal compoundType.MenPai, and the item's JieLvl must equal the parent's jie
            // level.
            if (item.GetCommonItemTab.MenPaiRequire / 10 != compoundType.MenPai || jieLv != item.GetEquipAttrTab.JieLvl)
            {
                continue;
            }
            // A quality-5 target with 2 stars takes 2-star quality-4 items. With 3 stars it takes
            // 2-star quality-5 items. Any other StarNum adds nothing.
            if (compoundType.Quality == 5)
            {
                if (compoundType.StarNum == 2)
                {
                    if (item.StartCount == 2 && item.GetQuality() == 4)
                    {
                        CheckAddEquip(lst, vCompoundPanel, item);
                    }
                }
                else if (compoundType.StarNum == 3)
                {
                    if (item.StartCount == 2 && item.GetQuality() == 5)
                    {
                        CheckAddEquip(lst, vCompoundPanel, item);
                    }
                }
            }
            // A quality-6 target takes quality-5 items with 3 stars. Other target qualities add
            // nothing.
            if (compoundType.Quality == 6)
            {
                if (item.GetQuality() == 5 && item.StartCount == 3)
                {
                    CheckAddEquip(lst, vCompoundPanel, item);
                }
            }
        }
        lst.Sort(new SortByItemId());
        return lst;
    }
    /// <summary>
    /// Excludes items already placed in one of the parent's slots.
    /// </summary>
    private static void CheckAddEquip(List<CItem> lst, EquipCompoundPanel vParent, CItem vCItem)
    {
        if (!vParent.IsThisEquipInSlot(vCItem))
        {
            lst.Add(vCItem);
        }
    }
    /// <summary>
    /// Same flow as the pet version. The grid is cleared and rebuilt, each row's click handler is
    /// assigned, and tip 1545 is shown when nothing qualifies.
    /// </summary>
    public void Init(EquipCompoundPanel vParent, EquipItemInfo vEquipItemInfo)
    {
        m_parentPanel = vParent;
        m_equipItemInfo = vEquipItemInfo;
        m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;

        List<CItem> equipList = GetEquipList(vParent, false);

        NGUITools.DestroyChildren(m_grid.transform);

        for( int i = 0; i < equipList.Count; i++)
        {
            GameObject itemGo = NGUITools.AddChild(m_grid.gameObject, m_prfbTableItem);
            itemGo.SetActive(true);
            
            EquipTableItem item = CheckAndAddComp<EquipTableItem>(itemGo);
            if(item != null)
            {
                item.Selected = false;
                UIEventListener.Get(itemGo).onClick = TableItemOnClick;
                item.Init(equipList[i]);
            }
        }

        m_grid.Reposition();
        m_scrollView.ResetPosition();

        if (equipList.Count == 0)
        {
            MessageTipManager.ShowTips(1545);
        }

        equipList.Clear();
        equipList = null;
    }

    private void TableItemOnClick(GameObject vGo)
    {
        if (vGo == null)
        {
            return;
        }

        EquipTableItem item = CheckAndAddComp<EquipTableItem>(vGo);
        if (item == null)
        {
            return;
        }

        m_currentTableItem = item;

        // A bound item needs confirmation through an OK/Cancel box. OK calls ConfirmPutIn, and
        // Cancel only closes the popup.
        string putInText = StrDictionary.GetClientDictionaryString("#{1546}");
        if (IsEquipBind(m_currentTableItem.m_equipInfo))
        {
            MessageBoxLogic.OpenOKCancelBox(putInText, String.Empty, ConfirmPutIn, CanelPutIn, NGUIText.Alignment.Center, -1, -1, StrDictionary.GetClientDictionaryString("#{1669104}"), StrDictionary.GetClientDictionaryString("#{1669105}"));
        }
        else
        {
            ConfirmPutIn();
        }
    }
    private bool IsEquipBind(CItem vCItem)
    {
        return vCItem.BindFlag;
    }
    /// <summary>
    /// The slot is set to Item with the chosen row's item before the parent recomputes its rate and
    /// resyncs the breathing effects.
    /// </summary>
    private void ConfirmPutIn()
    {
        m_equipItemInfo.SetSate(EquipItemInfo.EState.Item, m_currentTableItem.m_equipInfo);
        m_parentPanel.UpdateRate();
        m_parentPanel.SyncAllBreathing();
        CloseBtnOnClick();
    }
    private void CanelPutIn()
    {
        CloseBtnOnClick();
    }
}
