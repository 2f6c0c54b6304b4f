/*
 * Handles the auction purchase reply: it clears the cached item being bought, then hands the
 * server's result to the auction manager.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_AfterBuy_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_AfterBuy _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AfterBuy;
            if (_msg == null) return;

            // This is cleared before OnAfterBuy, so that call sees no cached buy item whatever the
            // result is.
            GameManager.gameManager.AuctionManager.CachaBuyItem = null;

            GameManager.gameManager.AuctionManager.OnAfterBuy(_msg.Result);
        }
    }
}
