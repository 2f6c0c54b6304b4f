/*
 * Forwards the server's count reply, made up of target id, leader count and user count, as one
 * FireTeamPlatformResult event without storing anything. Messages of another type are ignored.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_RequestTeamCountInfo_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestTeamCountInfo_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestTeamCountInfo_Ret;
        if (ret != null)
        {
            CEventManager.Instance.FireEvent<int, int, int>(EEventType.FireTeamPlatformResult, ret.TargetId, ret.LeaderCount, ret.UserCount);
        }
    }
}
