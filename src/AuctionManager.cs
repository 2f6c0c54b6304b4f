/*
 * Drives the client side of the auction market. Request methods fill CG_ messages and hand them to
 * NetworkSystem; the On handlers store reply data in the player's AuctionData and fire
 * CEventManager events or open UI windows. The Cache properties carry state between calls: StallOn
 * reads CacheAuctionBagType, StallOff reads TipAuctionItemType, SearchItemByItemId reads
 * CacheFirstItem and CacheSearchItemName, and OnAfterBuy rebuilds a search from the cached
 * filters. Callers must fill each cache before the call that reads it. Timing and tax values sit
 * in settable fields with defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class AuctionManager {

    /// <summary>
    /// This reads through GameManager on every access, so handlers write into whatever AuctionData
    /// the pool holds at that moment.
    /// </summary>
    public AuctionData AuctionData { get { return GameManager.gameManager.PlayerDataPool.AuctionData; } }
    /// <summary>
    /// These hold the last search filters. SearchItemByItemId does not write them, so whoever
    /// starts a search must store them here for OnAfterBuy to repeat it.
    /// </summary>
    public int CacheSearchMenpai { get; set; }
    public int CacheSearchComponent { get; set; }
    public int CacheSearchQuality { get; set; }
    public int CacheSearchJieLvl { get; set; }
    public int CacheSearchStarCount { get; set; }
    public string CacheSearchItemName { get; set; }
    public int CacheAuctionTypeId { get; set; }
    public EAuctionItemType CacheSearchAuctionItemType { get; set; }
    /// <summary>
    /// StallOn sends this as the message Type, so it must hold the listed item's type before that
    /// call.
    /// </summary>
    public EAuctionItemType CacheAuctionBagType { get; set; }

    /// <summary>
    /// StallOff sends this as the message Type.
    /// </summary>
    public EAuctionItemType TipAuctionItemType { get; set; }

    public GC_SearchFriend_Ret.SMDAuctionItem CacheSMDAuctionItem { get; set; }

    #region Variable
    private Dictionary<int, int> m_CachePricesDict = new Dictionary<int, int>();
    private int m_CacheReStallItemCount = -1;

    private int m_TaxRate = 9;

    /// <summary>
    /// Durations use a 1000 factor, so they are in milliseconds: 7 * 24 * 60 * 60 * 1000 =
    /// 604,800,000 for seven days. The product is computed in int before it widens to long, so it
    /// only fits while it stays under int.MaxValue (2,147,483,647), which is about 24.8 days. A
    /// 30-day constant would overflow unless one factor is written as a long.
    /// </summary>
    private long m_CommonItemSaveDay = 7 * 24 * 60 * 60 * 1000;
    private long m_RareItemSaveDay = 7 * 24 * 60 * 60 * 1000;
    /// <summary>
    /// Four hours is 14,400,000 ms and one day is 86,400,000 ms; both fit in int.
    /// </summary>
    private int m_ItemNoticeTime = 4 * 60 * 60 * 1000;
    private int m_ItemReviewTime = 24 * 60 * 60 * 1000;
    /// <summary>
    /// The check periods are one hour (3,600,000 ms) and one minute (60,000 ms).
    /// </summary>
    private int m_TimeItemSaveCheck = 60 * 60 * 1000;
    private int m_TimeNoticeCheck = 60 * 1000;
    private int m_TimeReviewCheck = 60 * 1000;
    private int m_DealCdComItem = 7;
    private int m_DealCdRareItem = 30;



    /// <summary>
    /// SearchItemByItemId reads this field's ID, so it must be set before that call. The ID decides
    /// between a real search and the cared-items request.
    /// </summary>
    private Tab_AuctionClass m_CacheFirstItem;

    /// <summary>
    /// These are filters of the last search, which OnAfterBuy reads to repeat it.
    /// </summary>
    private EAuctionChannel m_CacheSearchChannel;
    private GC_SearchFriend_Ret.SMDAuctionItem m_CacheBuyItem;
    private bool m_CacheSearchType;
    private int m_CacheSearchId;
    #endregion




    #region Public

    public int DealCdRareItem { get { return m_DealCdRareItem; } set { m_DealCdRareItem = value; } }
    public int DealCdComItem { get { return m_DealCdComItem; } set { m_DealCdComItem = value; } }
    public int TIME_REVIEW_CHECK { get { return m_TimeReviewCheck; } set { m_TimeReviewCheck = value; } }
    public int TIME_NOTICE_CHECK { get { return m_TimeNoticeCheck; } set { m_TimeNoticeCheck = value; } }
    public int TIME_ITEMSAVE_CHECK { get { return m_TimeItemSaveCheck; } set { m_TimeItemSaveCheck = value; } }
    public int ItemReviewTime { get { return m_ItemReviewTime; } set { m_ItemReviewTime = value; } }
    public int ItemNoticeTime { get { return m_ItemNoticeTime; } set { m_ItemNoticeTime = value; } }
    public long RareItemSaveDay { get { return m_RareItemSaveDay; } set { m_RareItemSaveDay = value; } }
    public long CommonItemSaveDay { get { return m_CommonItemSaveDay; } set { m_CommonItemSaveDay = value; } }
    public int TaxRate { get { return m_TaxRate; } set { m_TaxRate = value; } }

    public Tab_AuctionClass CacheFirstItem { get { return m_CacheFirstItem; } set { m_CacheFirstItem = value; } }

    public EAuctionChannel CacheSearchChannel { get { return m_CacheSearchChannel; } set { m_CacheSearchChannel = value; } }
    public GC_SearchFriend_Ret.SMDAuctionItem CachaBuyItem { get { return m_CacheBuyItem; } set { m_CacheBuyItem = value; } }
    public bool CacheSearchType { get { return m_CacheSearchType; } set { m_CacheSearchType = value; } }
    public int CacheSearchId { get { return m_CacheSearchId; } set { m_CacheSearchId = value; } }

    public int CacheReStallItemCount { get { return m_CacheReStallItemCount; } set { m_CacheReStallItemCount = value; } }
    /// <summary>
    /// The setter replaces the whole dictionary, so anyone holding the old reference keeps the old
    /// contents.
    /// </summary>
    public Dictionary<int, int> CachePricesDict { get { return m_CachePricesDict; } set { m_CachePricesDict = value; } }


    public void CheckAuctionItem() {

        foreach (var item in DataInstance<Tab_CommonItem>.Instance.GetData()) {

            var addItem = item.Value as Tab_CommonItem;

            if (addItem.IsAuctionItem) {

                var auctrionItem = DataInstance<Tab_AuctionItem>.Instance.GetDataById(addItem.Id);
            }
        }
    }

    public void GetUserStall() {

        GC_SearchFriend_Ret.CG_AuctionStall_Ask ask = new GC_SearchFriend_Ret.CG_AuctionStall_Ask();

        NetworkSystem.Instance.SendMessage(ask);
    }

    public void GetDealRecord() {

        GC_SearchFriend_Ret.CG_AuctionDealRecord_Ask ask = new GC_SearchFriend_Ret.CG_AuctionDealRecord_Ask();
        NetworkSystem.Instance.SendMessage(ask);
    }

    /// <summary>
    /// Type comes from CacheAuctionBagType, so that property must describe the item being listed
    /// before this call.
    /// </summary>
    public void StallOn(long lItemGuid, int nCount, int nPrice, string password) {

        GC_SearchFriend_Ret.CG_StallOn stallon = new GC_SearchFriend_Ret.CG_StallOn();
        stallon.ItemGuid = lItemGuid;
        stallon.Count = nCount;
        stallon.Price = nPrice;
        stallon.Type = (int)CacheAuctionBagType;

        // Password is assigned only when it is non-empty; otherwise the message keeps its default
        // for that field. ReSatllOn and BuyItem follow the same rule.
        if (!string.IsNullOrEmpty(password)) {
            stallon.Password = password;
        }

        NetworkSystem.Instance.SendMessage(stallon);
    }

    /// <summary>
    /// Unlike StallOn, this sends an ItemId and no Type, so no cached item type is read.
    /// </summary>
    public void ReSatllOn(long lItemGuid, int nItemId, int nPrice, string password) {

        GC_SearchFriend_Ret.CG_ReStallOn restallon = new GC_SearchFriend_Ret.CG_ReStallOn();
        restallon.ItemGuid = lItemGuid;
        restallon.ItemId = nItemId;
        restallon.Price = nPrice;
        
        if (!string.IsNullOrEmpty(password)) {
            restallon.Password = password;
        }

        NetworkSystem.Instance.SendMessage(restallon);
    }
    /// <summary>
    /// Type comes from TipAuctionItemType here, not from CacheAuctionBagType.
    /// </summary>
    public void StallOff(long lItemGuid) {

        GC_SearchFriend_Ret.CG_StallOff stallOff = new GC_SearchFriend_Ret.CG_StallOff();
        stallOff.ItemGuid = lItemGuid;
        stallOff.Type = (int)TipAuctionItemType;
        NetworkSystem.Instance.SendMessage(stallOff);
    }

    public void GetCaredItems() {

        // AuctionItemListBegin and AuctionItemListEnd fire back to back before the request is
        // sent, so listeners see this pair before any reply is handled.
        CEventManager.Instance.FireEvent(EEventType.AuctionItemListBegin);
        CEventManager.Instance.FireEvent(EEventType.AuctionItemListEnd);

        GC_SearchFriend_Ret.CG_GetAuctionCaredItems_Ask caredAsk = new GC_SearchFriend_Ret.CG_GetAuctionCaredItems_Ask();
        NetworkSystem.Instance.SendMessage(caredAsk);
    }

    public void BuyItem(long lItemGuid, int nCount, string password) {

        GC_SearchFriend_Ret.CG_BuyAuctionItem buyItemAsk = new GC_SearchFriend_Ret.CG_BuyAuctionItem();
        buyItemAsk.ItemGuid = lItemGuid;
        buyItemAsk.Count = nCount;
        if (!string.IsNullOrEmpty(password)) {
            buyItemAsk.Password = password;
        }
        NetworkSystem.Instance.SendMessage(buyItemAsk);
    }

    /// <summary>
    /// The filter arguments go into the message as given, and the Cache properties are not updated
    /// here. CacheFirstItem must be set first, because its ID is read before anything else.
    /// </summary>
    public void SearchItemByItemId(int nItemId, int nPageIndex, EAuctionChannel eAuctionChannel, bool bIsInscreasing, int menpai, int component, int quality, int jieLvl, int nAuctionTypeId, int nStarCount, EAuctionItemType eItemType) {

        // This is the same back-to-back begin/end pair as in GetCaredItems. It fires before either
        // branch is taken.
        CEventManager.Instance.FireEvent(EEventType.AuctionItemListBegin);
        CEventManager.Instance.FireEvent(EEventType.AuctionItemListEnd);

        // An ID of 0 turns the call into a cared-items request, and every other argument is
        // ignored.
        if (m_CacheFirstItem.ID != 0) {

            GC_SearchFriend_Ret.CG_SearchAuctionItem_Ask searchItemAsk = new GC_SearchFriend_Ret.CG_SearchAuctionItem_Ask();

            searchItemAsk.ItemId = nItemId;
            searchItemAsk.PageIndex = nPageIndex;
            searchItemAsk.Channel = (int)eAuctionChannel;
            searchItemAsk.IsInscreasing = bIsInscreasing;
            searchItemAsk.Menpai = menpai;
            searchItemAsk.Component = component;
            searchItemAsk.Quality = quality;
            searchItemAsk.JieLvl = jieLvl;
            searchItemAsk.AuctionTypeID = nAuctionTypeId;
            // The star count is written to the field named StartCount.
            searchItemAsk.StartCount = nStarCount;
            searchItemAsk.ItemType = (int)eItemType;

            // The name filter is sent only when CacheSearchItemName is non-empty, so it must be
            // cleared to drop a previous name from later searches.
            if (!string.IsNullOrEmpty(CacheSearchItemName)) {
                searchItemAsk.SearchName = CacheSearchItemName;
            }

            NetworkSystem.Instance.SendMessage(searchItemAsk);
        } else {
            
            GetCaredItems();
        }
    }

    private long m_TestTime = 0;
    public void GetItemRecommendPrice(int nItemId) {

        m_TestTime = (long)ServerTimeHelper.CurServerTime;

        GC_SearchFriend_Ret.CG_GetAuctionItemPirce_Ask ask = new GC_SearchFriend_Ret.CG_GetAuctionItemPirce_Ask();
        ask.ItemId = nItemId;

        NetworkSystem.Instance.SendMessage(ask);
    }

    public void AddCaredItem(long lItemGuid) {

        GC_SearchFriend_Ret.CG_AddCaredAuctionItem addCared = new GC_SearchFriend_Ret.CG_AddCaredAuctionItem();
        addCared.ItemGuid = lItemGuid;

        NetworkSystem.Instance.SendMessage(addCared);
    }

    public void DelCaredItem(long lItemGuid) {

        GC_SearchFriend_Ret.CG_DelCaredAuctionItem delCared = new GC_SearchFriend_Ret.CG_DelCaredAuctionItem();
        delCared.ItemGuid = lItemGuid;

        NetworkSystem.Instance.SendMessage(delCared);
    }
    #endregion


    #region Receive Message

    /// <summary>
    /// The reply list is stored by reference, not copied. Events fire only after the data is in
    /// place, so listeners read the new stall. ResetReviewNotice fires only when the review count
    /// is positive, while GetUserStall fires every time.
    /// </summary>
    public void OnGetUserStall(List<GC_SearchFriend_Ret.SMDAuctionItem> vList, int nReviewCount) {

        AuctionData.UserStall = vList;
        AuctionData.ReviewCount = nReviewCount;

        if (AuctionData.ReviewCount > 0) {
            CEventManager.Instance.FireEvent(EEventType.ResetReviewNotice);
        }

        CEventManager.Instance.FireEvent(EEventType.GetUserStall);
    }

    public void OnGetCaredItemGuids(List<long> vList) {

        // The guid list is replaced without firing any event.
        AuctionData.CaredItemGuids = vList;
    }

    /// <summary>
    /// AuctionItemListBegin (or AuctionNoneListTrigger) and MarketPagePrice fire before the list is
    /// stored, so their listeners still see the previous CaredItems. CaredItems and SearchItemsEnd
    /// fire after the list is stored.
    /// </summary>
    public void OnGetCaredItems(List<GC_SearchFriend_Ret.SMDAuctionItem> vList) {
        if (vList.Count > 0) {
            CEventManager.Instance.FireEvent(EEventType.AuctionItemListBegin);

        }else {
            CEventManager.Instance.FireEvent(EEventType.AuctionNoneListTrigger);
        }
        CEventManager.Instance.FireEvent(EEventType.MarketPagePrice);
        AuctionData.CaredItems = vList;
        CEventManager.Instance.FireEvent(EEventType.CaredItems);

        // The cared list reports itself as page 1 of 1, or 0 of 0 when empty, using the same
        // current and total page pair that OnGetSearchItems sends.
        if (AuctionData.CaredItems.Count != 0) {
            CEventManager.Instance.FireEvent<int, int>(EEventType.SearchItemsEnd, 1, 1);
        }else {
            CEventManager.Instance.FireEvent<int, int>(EEventType.SearchItemsEnd, 0, 0);
        }
    }

    /// <summary>
    /// This stores the price data, then picks a frame index from the pool's AuctionItemType and
    /// AuctionUIControl. Type 3 maps control -1, 2 and 5 to FlashFrame 1, 3 and 5; type 4 maps them
    /// to 0, 2 and 4. Any other type or control stores the data but opens no window.
    /// </summary>
    public void OnNewGetItemRecommendPrice(List<GC_SearchFriend_Ret.SMDAuctionItem> vList, int nPrice) {

        AuctionData.PriceItems = vList;
        AuctionData.RecommendPrice = nPrice;

        var itemType = GameManager.gameManager.PlayerDataPool.AuctionItemType;
        var control = GameManager.gameManager.PlayerDataPool.AuctionUIControl;

        switch (itemType) {

            case 3:
                {
                    switch (control) {
                        case -1: {
                                // Both events are raised inside the callback handed to
                                // UIManager.ShowUI for window 260, rather than right away in this
                                // method.
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 1);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });

                                break;
                            }
                        case 2: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 3);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 5: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 5);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                    }
                    break;
                }
            case 4: {
                    switch (control) {
                        case -1: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 0);

                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 2: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 2);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 5: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 4);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// The storing step matches OnNewGetItemRecommendPrice, but the mapping differs. Type 3 opens
    /// window 261 and fires FlashItemFrame; type 4 opens window 260 and fires FlashFrame. Control
    /// -1 becomes index 0, while 2, 5 and 6 pass through unchanged. For type 4 and control 5 this
    /// sends 5, where the other handler sends 4. Unlisted values store the data and open nothing.
    /// </summary>
    public void OnGetItemRecommendPrice(List<GC_SearchFriend_Ret.SMDAuctionItem> vList, int nPrice) {

        AuctionData.PriceItems = vList;
        AuctionData.RecommendPrice = nPrice;

        var itemType = GameManager.gameManager.PlayerDataPool.AuctionItemType;
        var control = GameManager.gameManager.PlayerDataPool.AuctionUIControl;

        switch (itemType) {

            case 3: {
                    switch (control) {
                        case -1: {
                                UIManager.ShowUI(261, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashItemFrame, 0);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 2: {
                                UIManager.ShowUI(261, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashItemFrame, 2);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 5: {
                                UIManager.ShowUI(261, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashItemFrame, 5);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 6: {
                                UIManager.ShowUI(261, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashItemFrame, 6);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                    }
                    break;
                }
            case 4: {
                    switch (control) {
                        case -1: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 0);

                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 2: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 2);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 5: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 5);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                        case 6: {
                                UIManager.ShowUI(260, (bool bSync, object[] vParam) => {
                                    CEventManager.Instance.FireEvent<int>(EEventType.FlashFrame, 6);
                                    CEventManager.Instance.FireEvent(EEventType.RestAuctionRecommendPrice);
                                });
                                break;
                            }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// The event order matches OnGetCaredItems. The list-start or empty-list event and
    /// MarketPagePrice fire before AuctionData is updated; SearchItems (carrying the list) and
    /// SearchItemsEnd (carrying the page pair) fire after.
    /// </summary>
    public void OnGetSearchItems(List<GC_SearchFriend_Ret.SMDAuctionItem> vList, int nCurrentPage, int nTotalPage) {
        if (vList.Count > 0) {
            CEventManager.Instance.FireEvent(EEventType.AuctionItemListBegin);

        }else {
            CEventManager.Instance.FireEvent(EEventType.AuctionNoneListTrigger);
        }
        CEventManager.Instance.FireEvent(EEventType.MarketPagePrice);

        AuctionData.SearchItems = vList;
        AuctionData.CurrentPage = nCurrentPage;
        AuctionData.TotalPage = nTotalPage;

        CEventManager.Instance.FireEvent<List<GC_SearchFriend_Ret.SMDAuctionItem>>(EEventType.SearchItems, vList);
        CEventManager.Instance.FireEvent<int, int>(EEventType.SearchItemsEnd, nCurrentPage, nTotalPage);

        // An empty page raises tip 3323 in addition to AuctionNoneListTrigger.
        if (vList.Count == 0) {
            MessageTipManager.ShowTips(3323);
        }
    }

    /// <summary>
    /// Window 124 is opened only when it is not already present, and GetDealRecord fires from its
    /// show callback. When the window already exists, the records are stored but no event is raised
    /// here.
    /// </summary>
    public void OnGetDeadRecord(List<GC_SearchFriend_Ret.SMDAuctionDealRecord> vList) {

        AuctionData.DealRecords = vList;

        if (UIManager.GetUIByUIInfo(124) == null) {
            UIManager.ShowUI(124, (bool bSync, object[] vPavams)=>{
                CEventManager.Instance.FireEvent(EEventType.GetDealRecord);
            });
        }
    }

    /// <summary>
    /// Only result code 81 repeats the last search, using the cached filters on
    /// AuctionData.CurrentPage. The repeat passes through the same CacheFirstItem check, so an ID
    /// of 0 reloads the cared list instead.
    /// </summary>
    public void OnAfterBuy(int nResult) {
        if (nResult == 81) {
            SearchItemByItemId(CacheSearchId, AuctionData.CurrentPage, CacheSearchChannel, CacheSearchType, CacheSearchMenpai, CacheSearchComponent, CacheSearchQuality, CacheSearchJieLvl, CacheAuctionTypeId, CacheSearchStarCount, CacheSearchAuctionItemType);
        }
    }
    #endregion
}
