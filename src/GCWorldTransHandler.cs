/*
 * Relays a world-transfer message as an EET_WORLD_TRANS event with no payload; messages of any
 * other type are ignored.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;

public class GCWorldTransHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var pkg = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldTrans;
        if (pkg == null)
            return;

        CEventManager.Instance.FireEvent(EEventType.EET_WORLD_TRANS);
    }
}
