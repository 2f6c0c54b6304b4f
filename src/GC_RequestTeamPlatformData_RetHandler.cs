/*
 * Passes the server's team platform listing to listeners: the target id and its list of TeamInfo
 * entries go out in one FireClientRequestTeamPlatformData event. Nothing is kept here, and other
 * message types are ignored.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_RequestTeamPlatformData_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestTeamPlatformData_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestTeamPlatformData_Ret;
        if (ret != null)
        {
            CEventManager.Instance.FireEvent<int, System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamInfo>>(EEventType.FireClientRequestTeamPlatformData, ret.TargetId, ret.TeamData);
        }
    }
}
