/*
 * Drives one gift slot in the UI. Awake binds the label and object references by index from the
 * root's AttributeList, so it must run before SetGiftInfo, which uses them. SetGiftInfo shows the
 * item's icon from the CommonItem table and resets the chosen count to zero. SubBtnOnClick lowers
 * that count, or hides the minus button and the selection mark once the count is already zero. The
 * total after the slash comes from adding up every backpack stack with the same item id.
 */
using System.Collections.Generic;
using UnityEngine;
using Games;
using Games.GlobeDefine;
using Games.Item;
using Shark;

public class GiftItem : ComponentBase
{
    public UIItemCtrl m_ItemCtrl;
    public UILabel m_Count;
    public GameObject m_SubBtn;
    public GameObject m_SelecIcon;
    public UILabel m_ItemId;
    public CItem m_CacheItem;

    public bool IsSelect
    {
        get; set;
    }

    public int Count
    {
        get; set;
    }

    public override void Awake()
    {
        // Indices 0 to 3 must match the order of objects in the root's AttributeList; a shorter
        // list throws.
        List<GameObject> gameobjList = this.rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(this.rootObj,true);
        m_Count = gameobjList[0].GetComponent<UILabel>();
        m_SubBtn = gameobjList[1];
        m_SelecIcon = gameobjList[2];
        m_ItemId = gameobjList[3].GetComponent<UILabel>();

    }

    public void SetGiftInfo(GiftBase vBaseInfo)
    {
        m_CacheItem = vBaseInfo.Item;
        IsSelect = false;
        m_ItemId.text = vBaseInfo.ItemId.ToString();

        // The control gets a new CItem holding only the table id and guid -1, not the cached item;
        // if the table has no row, the control keeps whatever item it showed before.
        Tab_CommonItem vItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(vBaseInfo.ItemId);
        if (null != vItem)
        {
            CItem vTemp = new CItem();
            vTemp.ItemId = vItem.Id;
            vTemp.ItemGuid = -1;
            m_ItemCtrl.ChangeItem(vTemp);
        }       

        Count = 0;
        m_Count.text = "0/" + GetItemCount();
    }

    public void SubBtnOnClick()
    {
        if (Count > 0)
        {
            this.Count--;
            // Example: Count 3 becomes 2 and the label reads "2/" plus the cached item's own
            // ItemCount. Unlike the zero branch, this total is not the backpack sum from
            // GetItemCount.
            m_Count.text = Count+ "/" + m_CacheItem.ItemCount;
        }
        else
        {
            // Reached only when Count is already 0, so lowering the count to zero does not hide
            // the button; the next click does.
            m_SubBtn.SetActive(false);
            m_SelecIcon.SetActive(false);
            IsSelect = false;
            m_Count.text = "0/" + GetItemCount();
        }
    }

    private int  GetItemCount()
    {
        if (null == m_CacheItem)
        {
            return 0;
        }

        int vTotalCount = 0;
        // Adds all stacks with a matching id. For example, stacks of 5 and 3 give 8.
        List<CItem> vItemList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        for(int i = 0;i < vItemList.Count; i++)
        {
            if (vItemList[i].ItemId == m_CacheItem.ItemId)
            {
                vTotalCount += vItemList[i].ItemCount;
            }
        }

        return vTotalCount;
    }

    public string GetItemQualityContent(int nQuality)
    {
        string sQualitySpriteName = string.Empty;
        // Only qualities 1 to 6 get a sprite name, for example 3 gives "common_border_3"; any
        // other value returns an empty string.
        if (nQuality > 0 && nQuality < 7)
        {
            sQualitySpriteName = "common_border_" + nQuality.ToString();
        }

        return sQualitySpriteName;
    }
}
