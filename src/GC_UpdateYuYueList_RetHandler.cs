/*
 * Passes the SMDMarryInfo list of a GC_UpdateYuYueList_Ret straight to MSG_UpdateYuYueList
 * listeners. Unlike GC_InitMyHunLiIdHandler, it writes nothing into the player data pool.
 */
using Shark;
using System.Collections.Generic;
using Lidgren.Network;
using Games.GlobeDefine;
public class GC_UpdateYuYueList_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateYuYueList_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateYuYueList_Ret;
        if (ret == null)
            return;
        CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryInfo>>(EEventType.MSG_UpdateYuYueList, ret.vInfo);
    }
}
