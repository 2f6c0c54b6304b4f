/*
 * Handles a become-leader notice for a user. TeamManager's ShowBecomeLeaderBoard receives the
 * whole message first. A team chat line with the member's name and GUID is then added if that GUID
 * belongs to the team. A GUID that is not a member still gets the board but no chat line.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_UserBecomeLeaderHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserBecomeLeader leader = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserBecomeLeader;
        if (leader != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                teamManager.ShowBecomeLeaderBoard(leader);
                TeamMemberUnit memberByGuid = teamManager.GetMemberByGuid(leader.UserGuid);
                if (memberByGuid != null)
                {
                    ChatTool.AddTeamInfoChat(0x437, new object[] { memberByGuid.Name, memberByGuid.CharGuid });
                }
            }
        }
    }
}
