/*
 * Fills one reward cell: it shows the item icon by id and writes the count, shortened with a unit
 * suffix when large.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.LogicObj;

public class FindRewardItem : ComponentBase
{
    public UIItemCtrl ItemCtrl;
    public UILabel ItemCount;

    public void Init_FindRewardItem(int nItemId, long nItemCount = 1, bool IsDanWei = false)
    {
        List<GameObject> m_Attr = this.GetAttrList().m_lstGameObj;
        ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(m_Attr[0]);
        ItemCount = m_Attr[1].GetComponent<UILabel>();

        Games.Item.CItem tItem = new Games.Item.CItem();
        tItem.ItemId = nItemId;
        ItemCtrl.ChangeItem(tItem);
        // Integer division drops the remainder. 250,000,000 shows as 2 with the first suffix;
        // exactly 100,000,000 fails the strict test and shows as 10000 with the second. IsDanWei's
        // suffix applies only to counts of 10000 or less.
        if (nItemCount > 100000000)
        {
            nItemCount = nItemCount / 100000000;
            ItemCount.text = nItemCount.ToString() + StrDictionary.GetClientDictionaryString("#{1669247}");
            return;
        }
        else if (nItemCount > 10000)
        {
            nItemCount = nItemCount / 10000;
            ItemCount.text = nItemCount.ToString() + StrDictionary.GetClientDictionaryString("#{1669248}");
            return;
        }
        if (IsDanWei)
        {
            ItemCount.text = nItemCount.ToString() + StrDictionary.GetClientDictionaryString("#{1669249}");
            return;
        }
        ItemCount.text = nItemCount.ToString();
    }

}
