/*
 * Shows one entry of a random exchange shop, which is the item offered, its cost in another item,
 * and one of three state markers for buy, can't afford, or already exchanged. InitShopItem binds
 * the prefab references, stores the shop data, and fills the name, cost and icons from the item
 * table. RefreshItemNum recomputes only the cost color and marker from the backpack and the
 * purchase lists in the player data pool. The buy button sends a purchase request with the shop ID
 * and leaves the display as it is.
 */
using UnityEngine;
using System.Collections.Generic;
using Games;
using Games.Item;
using Shark;
using ixlavo.hotfix;

public class RandomShopItem : ComponentBase
{
    UIItemCtrl m_ShowItem;
    GameObject m_BuyBtn;
    GameObject m_NoBuyBtn;
    GameObject m_YiDuiHuan;
    UILabel m_Cost;
    UILabel m_ItemName;
    UISprite m_ItemIcon;
    /// <summary>
    /// Shop entry last passed to InitShopItem; RefreshItemNum and OnClickBuyBtn read it, so
    /// InitShopItem must run first.
    /// </summary>
    GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData m_Info;

    void InitInspector()
    {
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> objList = attrList.m_lstGameObj;
        List<UISprite> spritList = attrList.m_lstSprite;
        List<UILabel> lblList = attrList.m_lstLabel;
        List<UIButton> btnList = attrList.m_lstUIButton;
        m_ShowItem = CheckAndAddComp<UIItemCtrl>(objList[0]);
        m_ShowItem.SetQualityEffect(objList[4]);
        m_ShowItem.SetItemTitle(objList[5]);
        // The existing click handlers of the item button are cleared before adding BtnOnClick, so
        // repeated InitShopItem calls do not stack duplicates. The buy button handler is
        // added only when it is not already in the list.
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ShowItem.BtnOnClick));
        m_BuyBtn = objList[1];
        m_NoBuyBtn = objList[2];
        m_YiDuiHuan = objList[3];

        m_Cost = lblList[0];
        m_ItemName = lblList[1];

        m_ItemIcon = spritList[0];

        EventDelegate.Add(btnList[0].onClick, OnClickBuyBtn);

    }

    public void InitShopItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData vData)
    {
        // References are bound again on every call, so one item view can be filled repeatedly with
        // different entries.
        InitInspector();
        m_Info = vData;
        Tab_CommonItem commItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_Info.m_ItemId);
        if (commItem == null)
        {
            // With no item row the view keeps its previous texts and markers, although m_Info
            // already points at the new entry.
            return;
        }
        m_ItemName.text = commItem.Name;
        m_Cost.text = m_Info.m_ConsumNum.ToString();
        Tab_CommonItem CostItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_Info.m_ConsumItemId);
        if (CostItem != null)
        {
            m_ItemIcon.spriteName = CostItem.Icon;
        }
        CItem showItem = new CItem();
        showItem.ItemShowGetPath = false;
        showItem.ItemId = m_Info.m_ItemId;
        m_ShowItem.ChangeItem(showItem);
        m_ShowItem.m_ShowGetPath = false;
        int Icount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_Info.m_ConsumItemId);
        // The cost label gets one color when the backpack holds enough of the cost item and
        // another when it does not.
        if (Icount >= m_Info.m_ConsumNum)
            m_Cost.color = Utils.GetColorByString("ECECEC");
        else
            m_Cost.color = Utils.GetColorByString("FF3E3E");
        m_BuyBtn.SetActive(false);
        m_NoBuyBtn.SetActive(false);
        m_YiDuiHuan.SetActive(false);
        // The three markers are cleared and exactly one is turned back on. Buy needs enough items,
        // an unreached limit and no purchase this cycle; a reached limit or a purchase this cycle
        // shows the exchanged marker even when the player could afford it; the remaining case,
        // unaffordable but still available, shows the no-buy marker.
        if (Icount >= m_Info.m_ConsumNum && JugleRemainNum(vData) && IsGouMai(vData))
        {
            m_BuyBtn.SetActive(true);
        }
        else if (!JugleRemainNum(vData) || !IsGouMai(vData))
        {
            m_YiDuiHuan.SetActive(true);
        }
        else
        {
            m_NoBuyBtn.SetActive(true);
        }
    }

    public void RefreshItemNum()
    {
        // Same decision as in InitShopItem, run on the stored entry after backpack or purchase
        // data change.
        int Icount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_Info.m_ConsumItemId);
        if (Icount >= m_Info.m_ConsumNum)
            m_Cost.color = Utils.GetColorByString("ECECEC");
        else
            m_Cost.color = Utils.GetColorByString("FF3E3E");

        m_BuyBtn.SetActive(false);
        m_NoBuyBtn.SetActive(false);
        m_YiDuiHuan.SetActive(false);
        if (Icount >= m_Info.m_ConsumNum && JugleRemainNum(m_Info) && IsGouMai(m_Info))
        {
            m_BuyBtn.SetActive(true);
        }
        else if (!JugleRemainNum(m_Info) || !IsGouMai(m_Info))
        {
            m_YiDuiHuan.SetActive(true);
        }
        else
        {
            m_NoBuyBtn.SetActive(true);
        }
    }
    /// <summary>
    /// 判断是否购买已经超过购买上限
    /// </summary>
    /// <returns></returns>
    public bool JugleRemainNum(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData vData)
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData> Purchases = GameManager.gameManager.PlayerDataPool.PurchaseInfo;
        for (int i = 0; i < Purchases.Count; i++)
        {
            if (Purchases[i].m_ShopId == vData.m_ShopId)
            {
                // A limit of -1 means unlimited. With limit 2 and a recorded count of 2 the check
                // fails; with a count of 1 it passes. An entry with no purchase record always
                // passes.
                if (Purchases[i].m_ItemCount >= vData.m_CountLimit && vData.m_CountLimit != -1)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 判断周期内是否已经兑换了
    /// </summary>
    /// <returns></returns>
    public bool IsGouMai(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRandomShopData vData)
    {
        List<int> CurPurchases = GameManager.gameManager.PlayerDataPool.CurPur;
        for (int i = 0; i < CurPurchases.Count; i++)
        {
            // CurPur holds the shop IDs bought in the current cycle, so any match means the entry
            // is already exchanged.
            if (CurPurchases[i] == vData.m_ShopId)
            {
                return false;
            }
        }
        return true;
    }


    public void OnClickBuyBtn()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        msg.TimeLimitActivityId = (int)EMHuodongType.EMH_EveryDayShop;
        msg.ReqType = (int)RandomShopReqType.RandomShopBuy;
        // The request names the entry by its shop ID in SelectIndex, under the everyday shop
        // activity type.
        msg.SelectIndex = m_Info.m_ShopId;
        NetworkSystem.Instance.SendMessage(msg);
    }

}
