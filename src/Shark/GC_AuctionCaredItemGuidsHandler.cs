/*
 * Passes the reply's CaredItemGuids to the auction manager's OnGetCaredItemGuids. A message that
 * is not this reply type is dropped by the null check after the as-cast.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_AuctionCaredItemGuidsHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionCaredItemGuids _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionCaredItemGuids;
            if (_msg == null) return;

            GameManager.gameManager.AuctionManager.OnGetCaredItemGuids(_msg.CaredItemGuids);
        }
    }
}
