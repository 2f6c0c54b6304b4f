/*
 * Copies the auction settings sent by the server into the auction manager. These are the tax rate,
 * how many days common and rare items are kept, the notice and review times, the three check
 * timers, and the deal cooldowns for common and rare items. Each field is written as received,
 * with no checks and no event, so readers see the new values on their next read.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_SyncAuctionCheckTimeData_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncAuctionCheckTimeData _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncAuctionCheckTimeData;
            if (_msg == null) return;
            
            GameManager.gameManager.AuctionManager.TaxRate = _msg.TaxRate;
            GameManager.gameManager.AuctionManager.CommonItemSaveDay = _msg.CommonItemSaveDay;
            GameManager.gameManager.AuctionManager.RareItemSaveDay = _msg.RareItemSaveDay;
            GameManager.gameManager.AuctionManager.ItemNoticeTime = _msg.ItemNoticeTime;
            GameManager.gameManager.AuctionManager.ItemReviewTime = _msg.ItemReviewTime;
            GameManager.gameManager.AuctionManager.TIME_ITEMSAVE_CHECK = _msg.TimeItemSaveCheck;
            GameManager.gameManager.AuctionManager.TIME_NOTICE_CHECK = _msg.TimeNoticeCheck;
            GameManager.gameManager.AuctionManager.TIME_REVIEW_CHECK = _msg.TimeReviewCheck; 
            // The reply's DealCdConItem is written to DealCdComItem.
            GameManager.gameManager.AuctionManager.DealCdComItem = _msg.DealCdConItem;
            GameManager.gameManager.AuctionManager.DealCdRareItem = _msg.DealCdRareItem;
        }
    }
}
