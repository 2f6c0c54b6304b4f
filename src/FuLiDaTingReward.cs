/*
 * Shows one reward icon and its count label. Awake binds the item control and the label, and
 * Init_FindRewardItem then fills them. Counts above 10000 are shortened with a unit suffix from
 * the string dictionary.
 */
using System.Collections.Generic;
using Games.Item;
using UnityEngine;

public class FuLiDaTingReward : ComponentBase                       // 福利大厅
{
    public override void Awake()
    {
        this.InitInspector();
    }

    private void InitInspector()
    {
        AttributeList attrList = this.GetAttrList();
        List<GameObject> m_lstGameObj = attrList.m_lstGameObj;
        List<UILabel> m_lstLabel = attrList.m_lstLabel;
        this.ItemCtrl = base.CheckAndAddComp<UIItemCtrl>(m_lstGameObj[0], true, null);
        this.ItemCount = m_lstLabel[0];
    }

    /// <summary>
    /// Counts are divided with integer division, so remainders are dropped. For example, 250000000
    /// becomes 2 plus the #{1663023} suffix, and 35000 becomes 3 plus the #{1663024} suffix. The
    /// limits are strict: exactly 10000 prints as 10000. The IsDanWei suffix only applies when
    /// neither shortening applies.
    /// </summary>
    public void Init_FindRewardItem(int nItemId, long nItemCount = 1L, bool IsDanWei = false)
    {
        CItem citem = new CItem();
        citem.ItemId = nItemId;
        this.ItemCtrl.ChangeItem(citem);
        // Clears the click list before adding, so calling this method again on the same reward
        // does not stack handlers.
        this.ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        this.ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.ItemCtrl.BtnOnClick)));
        if (nItemCount > 100000000L)
        {
            nItemCount /= 100000000L;
            this.ItemCount.text = nItemCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663023}", new object[0]);
        }
        else if (nItemCount > 10000L)
        {
            nItemCount /= 10000L;
            this.ItemCount.text = nItemCount.ToString() + StrDictionary.GetClientDictionaryString("#{1663024}", new object[0]);
        }
        else if (IsDanWei)
        {
            this.ItemCount.text = nItemCount.ToString() + " " + StrDictionary.GetClientDictionaryString("#{1663025}", new object[0]);
        }
        else
        {
            this.ItemCount.text = nItemCount.ToString();
        }
    }

    /// <summary>
    /// Passed straight through to the item control's get-way display.
    /// </summary>
    public void ShowGetPath(bool bShow)
    {
        this.ItemCtrl.SetShowGetWay(bShow);
    }

    private UIItemCtrl ItemCtrl;

    private UILabel ItemCount;
}
