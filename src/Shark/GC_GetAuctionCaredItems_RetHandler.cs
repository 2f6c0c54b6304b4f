/*
 * Forwards the reply's auction list of cared items to the auction manager's OnGetCaredItems.
 * Anything not of this reply type stops at the null check.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_GetAuctionCaredItems_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetAuctionCaredItems_Ret _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetAuctionCaredItems_Ret;
            if (_msg == null) return;

            GameManager.gameManager.AuctionManager.OnGetCaredItems(_msg.AuctionList);
        }
    }
}
