/*
 * Sends the world drop notice's top and common lists on TopDropItemListening, the same event the
 * drop notice handler fires, so subscribers cannot tell the two sources apart by event alone.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using System.Collections.Generic;
public class GC_WorldDropNotice_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldDropNotice_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldDropNotice_Ret;
        if (re == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>, List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>>(EEventType.TopDropItemListening, re.TopList, re.CommonList);
    }
}
