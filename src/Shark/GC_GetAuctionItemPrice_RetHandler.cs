/*
 * Forwards the reply's auction list together with its Price to the auction manager's
 * OnNewGetItemRecommendPrice in one call. A message of another type returns at the null check.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_GetAuctionItemPrice_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetAuctionItemPrice_Ret _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetAuctionItemPrice_Ret;
            if (_msg == null) return;

            GameManager.gameManager.AuctionManager.OnNewGetItemRecommendPrice(_msg.AuctionList, _msg.Price);
        }
    }
}
