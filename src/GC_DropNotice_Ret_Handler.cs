/*
 * Passes the server's top and common drop notice lists to TopDropItemListening listeners, using
 * the same event and argument order as the world drop notice handler.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using System.Collections.Generic;

public class GC_DropNotice_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_DropNotice_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DropNotice_Ret;
        if (re == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>, List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>>( EEventType.TopDropItemListening, re.TopList, re.CommonList );
    }
}
