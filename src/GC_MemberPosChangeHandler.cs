/*
 * Moves the team member with the given user GUID to the position the server reports, then fires
 * the member-data changed and refresh events. The message is ignored when it is of another type or
 * no TeamManager exists.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_MemberPosChangeHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_MemberPosChange change = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MemberPosChange;
        if (change != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                teamManager.MemberPosChange(change.UserGuid, change.Position);
                CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataChanged);
                CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataRefresh);
            }
        }
    }
}
