/*
 * Applies the server's notice that the main player joined a team. If the player is still in a team
 * ship, that state is undone first: a mounted leader dismounts, the bind is cleared, old team data
 * is cleaned up and any supplied move speed is applied. The team id, leader, members, matching
 * target, limits, auto-match flag and team ship id are then copied into TeamManager. Listeners are
 * notified, a join message is shown, and the UI with id 0x7d is opened if it is not already
 * present.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

internal class GC_JoinTeamHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_JoinTeam join = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_JoinTeam;
        if (join != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if (mainPlayer != null && mainPlayer.IsInTeamShip())
                {
                    if (mainPlayer.IsTeamLeader() && mainPlayer.IsOnMount())
                    {
                        mainPlayer.UnMount();
                        CameraLogicHelper.Instance.SetCameraDistance(-1f);
                    }
                    mainPlayer.ClearBind();
                    // CleanUp runs before OnJoinTeam, so the previous team's data is cleared
                    // before the new team's data is loaded; outside a team ship this handler calls
                    // no CleanUp.
                    teamManager.CleanUp();
                    if (join.MoveSpeedSpecified)
                    {
                        mainPlayer.OnMoveSpeedChange(join.MoveSpeed);
                    }
                }
                teamManager.OnJoinTeam(join.TeamId, join.LeaderGuid, join.TeamMemData);
                teamManager.AutoMatchTargetId = join.TargetId;
                teamManager.MinLimit = join.MinLimit;
                teamManager.MaxLimit = join.MaxLimit;
                teamManager.AutoMatch = join.AutoMatch;
                // The user's own auto-match target is reset to -1 on every join, whatever the
                // server sends.
                teamManager.UserAutoMatchTargetId = -1;
                teamManager.TeamShipId = join.TeamShipId;
                // This check comes after join.AutoMatch is copied, so a team of three or more ends
                // with auto-match off even if the server sent true.
                if (teamManager.MemberCount >= 3)
                {
                    teamManager.AutoMatch = false;
                }
                CEventManager.Instance.FireEvent(EEventType.FireTeamListRefresh);
                CEventManager.Instance.FireEvent(EEventType.FireTeamStateRefresh);
                CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataRefresh);
                CEventManager.Instance.FireEvent(EEventType.FireTeamCreateSucOrChangeLeader);
                CEventManager.Instance.FireEvent(EEventType.FireRefreshQuitTeamBtnShow);
                // A specified MoveSpeed marks the team-ship path, which shows no join message;
                // otherwise the message depends on whether the main player is the new leader.
                if (!join.MoveSpeedSpecified && mainPlayer != null)
                {
                    if (join.LeaderGuid == mainPlayer.GUID)
                    {
                        MessageTipManager.ShowTips(1000, new object[0]);
                        ChatTool.AddTeamInfoChat(1000, new object[0]);
                        CEventManager.Instance.FireEvent(EEventType.FireSetClickWorldChatEventEvent);
                    }
                    else
                    {
                        MessageTipManager.ShowTips(1004, new object[0]);
                        // The chat line carries the main player's own name, level string and GUID,
                        // announcing that the player entered the team.
                        ChatTool.AddTeamInfoChatContainLevel(1005, new object[] { mainPlayer.BaseAttr.RoleName, Utils.GetLvlString(mainPlayer.BaseAttr.Level, true), mainPlayer.GUID });
                    }
                }
                if (UIManager.GetUIByUIInfo(0x7d) == null)
                {
                    UIManager.ShowUI(0x7d, null, new object[0]);
                }
            }
        }
    }
}
