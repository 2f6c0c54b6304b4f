/*
 * Copies the collect activity end time from the server sync into the player data pool; this
 * handler fires no event.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_SyncCollectActivityInfoHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncCollectActivityInfo pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncCollectActivityInfo;
        if (null == pGCMsg)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.CollectActivityEnd = pGCMsg.CollectActivityEndTime;
    }
}
