/*
 * Shows one display row for a limited shop entry. InitShowItem binds the row's widgets, stores the
 * entry, fills the cost, currency icon and item, and writes the remaining-purchases label.
 * RefreshItemNum later rewrites only that label. Remaining is the entry's count limit minus the
 * player's purchase count for the same shop id.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;
using Games.Item;

public class RandomShopShowItem : ComponentBase 
{
    #region 参数
    //物品展示按钮
    private UIItemCtrl      m_ShowItem;
    private UILabel         m_Cost;
    private UILabel         m_Remain;
    /// <summary>
    /// Set by InitShowItem and read again by each RefreshItemNum call.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData m_Info;  
    private UISprite        m_ItemIcon;
    #endregion

    #region Function
    //控件对象的绑定
    private void InitInspector() 
    {
        AttributeList KeyList       = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjectList = KeyList.m_lstGameObj;

        // Clearing onClick before adding the handler keeps the item button from collecting
        // duplicate click handlers.
        m_ShowItem = this.CheckAndAddComp<UIItemCtrl>(gameObjectList[0]);
        m_ShowItem.SetQualityEffect(gameObjectList[1]);
        m_ShowItem.SetItemTitle(gameObjectList[2]);
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ShowItem.BtnOnClick)); 

        List<UILabel> LabelList = KeyList.m_lstLabel;
        m_Cost = LabelList[0];
        m_Remain = LabelList[1];

        List<UISprite> SpriteList = KeyList.m_lstSprite;
        m_ItemIcon = SpriteList[0];
    }
    #endregion


    public void InitShowItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData vData)
    {
        // Binding happens inside init rather than Awake, so a row must go through InitShowItem
        // before RefreshItemNum.
        InitInspector();

        m_Info = vData;

        // If the entry's item has no table row, the method returns early. The widgets stay bound,
        // but no cost, remaining count or item is filled in.
        if (DataInstance<Tab_CommonItem>.Instance.GetDataById(m_Info.m_ItemId) == null)
        {
            return;
        }

        // The icon shows the consume item, not the item on sale.
        Tab_CommonItem data = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_Info.m_ConsumItemId);
        if (data != null)
        {
            m_ItemIcon.spriteName = data.Icon;
        }

         m_Cost.text = m_Info.m_ConsumNum.ToString();
        // Example: a limit of 5 with 2 bought shows 3 with the first color tag. With 5 bought it
        // shows 0 with the second tag.
        if (m_Info.m_CountLimit - GetRemainNum(m_Info) > 0)
        {
            m_Remain.text = "[06FF06FF]" + StrDictionary.GetClientDictionaryString("#{1671037}") + "：" + (m_Info.m_CountLimit - GetRemainNum(m_Info)).ToString();
        }
        else
        {
            m_Remain.text = "[FF3E3EFF]" + StrDictionary.GetClientDictionaryString("#{1671037}") + "：" + (m_Info.m_CountLimit - GetRemainNum(m_Info)).ToString();
        }

        CItem item = null;
        item = new CItem();
        item.ItemShowGetPath = false;
        item.ItemId = m_Info.m_ItemId;

        m_ShowItem.ChangeItem(item);
        m_ShowItem.m_ShowGetPath = false; 
    }

    public void RefreshItemNum()
    {
        if (m_Info.m_CountLimit - GetRemainNum(m_Info) > 0)
        {
            m_Remain.text = "[06FF06FF]" + StrDictionary.GetClientDictionaryString("#{1671037}") + "：" + (m_Info.m_CountLimit - GetRemainNum(m_Info)).ToString();
        }
        else
        {
            m_Remain.text = "[FF3E3EFF]" + StrDictionary.GetClientDictionaryString("#{1671037}") + "：" + (m_Info.m_CountLimit - GetRemainNum(m_Info)).ToString();
        }
    }


    public int GetRemainNum(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData vData)
    {
        int Result = 0;

        // Matches by shop id, and the first match wins. With no record the count is 0, so the
        // remaining count equals the full limit.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData> PurchaseInfo = GameManager.gameManager.PlayerDataPool.PurchaseInfo;

        for (int i = 0; i < PurchaseInfo.Count; ++i )
        {
            if (PurchaseInfo[i].m_ShopId == vData.m_ShopId)
            {
                return PurchaseInfo[i].m_ItemCount;
            }
        }
        return Result;
    }
}
