/*
 * Handles a member leaving the team, whether the departure was their own choice or a removal. The
 * announcement is picked from two facts: whether SelfLeave is set, and whether TeamManager's
 * TeamId is negative after OnUserLeaveTeam runs. The leaving member's name and GUID are read
 * before OnUserLeaveTeam changes team state. The team events fire before any message is shown.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_QuitTeamHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_QuitTeam team = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_QuitTeam;
        if (team != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if (mainPlayer != null)
                {
                    TeamMemberUnit memberByGuid = teamManager.GetMemberByGuid(team.UserGuid);
                    // teamLeaderGuid receives the leaving member's Name; if the member is not
                    // found it stays empty and charGuid stays -1.
                    string teamLeaderGuid = "";
                    long charGuid = -1L;
                    if (memberByGuid != null)
                    {
                        teamLeaderGuid = memberByGuid.Name;
                        charGuid = memberByGuid.CharGuid;
                    }
                    teamManager.OnUserLeaveTeam(team.UserGuid, team.TeamMemData);
                    CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataChanged);
                    CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataRefresh);
                    CEventManager.Instance.FireEvent(EEventType.FireRefreshQuitTeamBtnShow);
                    CEventManager.Instance.FireEvent(EEventType.FireQuitTeamSucOrDismiss);
                    if (team.SelfLeave)
                    {
                        // A negative TeamId after the leave selects messages built from the main
                        // player's own name and GUID; a non-negative one names the member captured
                        // above.
                        if (teamManager.TeamId < 0)
                        {
                            MessageTipManager.ShowTips(0x3f7, new object[0]);
                            ChatTool.AddTeamInfoChat(0x3f8, new object[] { mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                            CEventManager.Instance.FireEvent(EEventType.FireClearClickWorldChatEventEvent);
                        }
                        else
                        {
                            MessageTipManager.ShowTips(0x3f8, new object[] { teamLeaderGuid });
                            ChatTool.AddTeamInfoChat(0x3f8, new object[] { teamLeaderGuid, charGuid });
                        }
                        // Only the self-leave branch rechecks all team message types.
                        teamManager.CheckTeamMessageTypeAll();
                    }
                    else if (teamManager.TeamId < 0)
                    {
                        // For a removal, the same TeamId test chooses between the main player's
                        // own name and the captured member's name, each with its own tip and chat
                        // ids.
                        MessageTipManager.ShowTips(0x3f9, new object[0]);
                        ChatTool.AddTeamInfoChat(0x3fa, new object[] { mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                    }
                    else
                    {
                        MessageTipManager.ShowTips(0x3fa, new object[] { teamLeaderGuid });
                        ChatTool.AddTeamInfoChat(0x3fa, new object[] { teamLeaderGuid, charGuid });
                    }
                }
            }
        }
    }
}
