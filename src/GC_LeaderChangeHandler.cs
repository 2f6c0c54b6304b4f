/*
 * Applies a change of team leader from the server. TeamManager takes the new leader GUID and
 * member list, then the main player gets the message that fits. If the player is the new leader, a
 * tip and a chat line say so. Otherwise the leader's name and GUID are looked up among the members
 * for the announcement, and the BecomeLeader message type is rechecked. Member data events fire
 * last.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_LeaderChangeHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_LeaderChange change = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_LeaderChange;
        if (change != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if (mainPlayer != null)
                {
                    teamManager.ChangeLeader(change.LeaderGuid, change.MemberList);
                    // The check uses GuidTeamLeader as stored by ChangeLeader rather than the
                    // message field, so it reflects TeamManager's state after the change.
                    if (mainPlayer.GUID == teamManager.GuidTeamLeader)
                    {
                        MessageTipManager.ShowTips(0x3ff, new object[0]);
                        ChatTool.AddTeamInfoChat(0x3fe, new object[] { mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                    }
                    else
                    {
                        TeamMemberUnit memberByGuid = teamManager.GetMemberByGuid(teamManager.GuidTeamLeader);
                        // When the new leader is not found among the members, the announcement
                        // uses an empty name and GUID -1.
                        string str = "";
                        long charGuid = -1L;
                        if (memberByGuid != null)
                        {
                            str = memberByGuid.Name;
                            charGuid = memberByGuid.CharGuid;
                        }
                        MessageTipManager.ShowTips(0x3fe, new object[] { str });
                        ChatTool.AddTeamInfoChat(0x3fe, new object[] { str, charGuid });
                        teamManager.CheckTeamMessageType(TeamManager.TeamMessageType.BecomeLeader);
                    }
                    CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataChanged);
                    CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataRefresh);
                }
            }
        }
    }
}
