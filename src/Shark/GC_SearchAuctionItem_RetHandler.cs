/*
 * Forwards one page of auction search results, with the current page and the total page count, to
 * the auction manager's OnGetSearchItems. Other messages are dropped.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_SearchAuctionItem_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_SearchAuctionItem_Ret _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SearchAuctionItem_Ret;
            if (_msg == null) return;

            GameManager.gameManager.AuctionManager.OnGetSearchItems(_msg.AuctionList, _msg.CurrentPage, _msg.TotalPage);
        }
    }
}
