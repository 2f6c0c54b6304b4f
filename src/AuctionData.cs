/*
 * Holds client-side auction state as plain get/set properties: the player's own stall, followed
 * items and their guids, search results, price lookup results, deal records, paging counters and a
 * recommended price. Every list field starts as an empty list, so a getter returns a usable list
 * until a setter assigns something else. Getters hand out the stored list itself, so adding to or
 * clearing a returned list changes this object's state, while a setter replaces the whole list
 * reference. Nothing here fills or links the lists; they change only through these properties.
 */
using Shark;
using System.Collections.Generic;

public class AuctionData
{

    // 自己的货架
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> m_UserStall = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>();

    // 关注的物品guid
    private List<long> m_CaredItemGuids = new List<long>();

    // 关注的物品
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> m_CaredItems = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>();

    // 搜索的拍卖信息（拍卖记录）
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> m_SearchItems = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>();

    // 价格拍卖信息
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> m_PriceItems = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem>();

    // 交易记录
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord> m_DealRecords = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord>();
#region 属性
    // 服务器返回的拍卖玩家的货架
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> UserStall
    {
        get
        {
            return m_UserStall;
        }
        set
        {
            // Replacing the reference leaves any list obtained earlier from the getter detached
            // from this object.
            m_UserStall = value;
        }
    }

    // 关注的物品guid
    public List<long> CaredItemGuids
    {
        get
        {
            return m_CaredItemGuids;
        }
        set
        {
            m_CaredItemGuids = value;
        }
    }
    // 关注的物品
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> CaredItems
    {
        get
        {
            return m_CaredItems;
        }
        set
        {
            m_CaredItems = value;
        }
    }

    // 服务器返回的搜索拍卖物品信息
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> SearchItems
    {
        get
        {
            return m_SearchItems;
        }
        set
        {
            m_SearchItems = value;
        }
    }

    /// <summary>
    /// The three paging counters start at 0 and hold whatever values are assigned, with no range
    /// checks between them.
    /// </summary>
    private int m_nReviewCount;
    private int m_nCurrentPage;
    private int m_nTotalPage;

    // 当前页数
    public int CurrentPage
    {
        get
        {
            return m_nCurrentPage;
        }
        set
        {
            m_nCurrentPage = value;
        }
    }

    // 总页数
    public int TotalPage
    {
        get
        {
            return m_nTotalPage;
        }
        set
        {
            m_nTotalPage = value;
        }
    }

    // 总数量
    public int ReviewCount
    {
        get
        {
            return m_nReviewCount;
        }
        set
        {
            m_nReviewCount = value;
        }
    }

    /// <summary>
    /// Starts at 0 until a value is assigned.
    /// </summary>
    private int m_nRecommendPrice;
    // 推荐价格
    public int RecommendPrice
    {
        get
        {
            return m_nRecommendPrice;
        }
        set
        {
            m_nRecommendPrice = value;
        }
    }

    // 服务器返回的查询指定物品的价格信息
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> PriceItems
    {
        get
        {
            return m_PriceItems;
        }
        set
        {
            m_PriceItems = value;
        }
    }

    // 服务器返回的交易信息
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord> DealRecords
    {
        get
        {
            return m_DealRecords;
        }
        set
        {
            m_DealRecords = value;
        }
    }

    #endregion
}
