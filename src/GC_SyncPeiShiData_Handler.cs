/*
 * Loads the client's PeiShi data from the server's current head and chat PeiShi ids and full
 * PeiShi list in a single FillPeiShiData call.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;

public class GC_SyncPeiShiData_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncPeiShiData re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncPeiShiData;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.PeiShiData.FillPeiShiData(re.CurHeadPeiShiId, re.CurChatPeiShiId, re.PeiShiList);
    }
}
