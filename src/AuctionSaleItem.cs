/*
 * Auction list cell that shows one item through one of three item controls, chosen by which
 * ChangeItem overload is called, while the other two are hidden. AuctionSaleUnit is a plain bag of
 * parameters for one sale action, with Type naming which action it is.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;
using Games.GlobeDefine;

/// <summary>
/// Carries the arguments of one auction action; what LongParma, IntParam0 and IntParam1 hold
/// depends on Type.
/// </summary>
public class AuctionSaleUnit
{
    public long LongParma { get; set; }
    public int IntParam0 { get; set; }
    public int IntParam1 { get; set; }
    public string Password { get; set; }
    public int Type { get; set; }        // 表示 竞拍（UI_BID） 购买（UI_BUY） 一口价售卖（UI_PRICE_SELL） 摆摊（UI_STALL）
};

public class AuctionSaleItem : ComponentBase
{
    //------------------------------------------------
    //控件
    UIItemCtrl m_Item = null;                       //非缘物道具
    BenYuanItemCtrl m_Item_BenYuan = null;          //本元物品
    JieYuanItemCtrl m_Item_JieYuan = null;          //结元物品

    //------------------------------------------------
    //实现逻辑
    #region 逻辑

    void InitInspector()
    {
        // Slots 0 to 2 hold the three item controls, and 3 and 4 the quality effect and title used
        // by m_Item, so the list needs at least five entries.
        List<GameObject> vGameObj = rootObj.GetComponent<AttributeList>().m_lstGameObj;

        // Only m_Item's creation is guarded; the rest of this method runs again on every
        // ChangeItem call.
        if (m_Item == null)
        {
            m_Item = CheckAndAddComp<UIItemCtrl>(vGameObj[0], true, null);
        }

        m_Item.SetQualityEffect(vGameObj[3]);
        m_Item.SetItemTitle(vGameObj[4]);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(m_Item.rootObj.GetComponent<UIButton>(), m_Item.AuctionItemBtnOnClick);

        m_Item_BenYuan = CheckAndAddComp<BenYuanItemCtrl>(vGameObj[1], true, null);
        m_Item_JieYuan = CheckAndAddComp<JieYuanItemCtrl>(vGameObj[2], true, null);
    }

    /// <summary>
    /// Each overload calls InitInspector first so the controls exist before they are toggled, then
    /// leaves exactly one of the three active.
    /// </summary>
    public void ChangeItem(CItem vItem)
    {
        InitInspector();

        m_Item_JieYuan.rootObj.SetActive(false);
        m_Item_BenYuan.rootObj.SetActive(false);
        m_Item.rootObj.SetActive(true);
        m_Item.ChangeItem(vItem);
    }

    public void ChangeItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vItem)
    {
        InitInspector();
        m_Item_JieYuan.rootObj.SetActive(false);
        m_Item.rootObj.SetActive(false);
        m_Item_BenYuan.rootObj.SetActive(true);
        m_Item_BenYuan.ChangeItem(vItem);
    }

    public void ChangeItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vItem)
    {
        InitInspector();
        m_Item.rootObj.SetActive(false);
        m_Item_BenYuan.rootObj.SetActive(false);
        m_Item_JieYuan.rootObj.SetActive(true);
        m_Item_JieYuan.ChangeItem(vItem);
    }
    #endregion
}
