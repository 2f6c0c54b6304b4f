/*
 * Forwards the player's auction stall list and its ReviewCount from the server reply to the
 * auction manager in one call. Other message types stop at the null check.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_AuctionStall_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionStall_Ret _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionStall_Ret;
            if (_msg == null) return;

            GameManager.gameManager.AuctionManager.OnGetUserStall(_msg.AuctionList, _msg.ReviewCount);
        }
    }
}
