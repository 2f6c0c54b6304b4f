/*
 * Forwards the deal record from the server reply to the auction manager's OnGetDeadRecord.
 * Anything that is not this reply type is dropped by the null check after the as-cast.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_AuctionDealRecord_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionDealRecord_Ret _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionDealRecord_Ret;
            if (_msg == null) return;

            GameManager.gameManager.AuctionManager.OnGetDeadRecord(_msg.DealRecord);
        }
    }
}
