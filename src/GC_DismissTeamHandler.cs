/*
 * Handles the server's dismissal of the team by clearing team state in TeamManager and notifying
 * listeners. A specified MoveSpeed selects the team-ship path. On that path, if the player is in a
 * team ship, a mounted leader dismounts and the camera distance is reset, then the bind is cleared
 * and the given speed applied. Without MoveSpeed, the dismissal is announced by a tip and a chat
 * line instead. In both cases the team is dismissed afterward and all team message types are
 * rechecked.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_DismissTeamHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_DismissTeam team = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DismissTeam;
        if (team != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if (mainPlayer != null)
                {
                    if (team.MoveSpeedSpecified)
                    {
                        if (mainPlayer.IsInTeamShip())
                        {
                            // Only a leader who is on a mount is unmounted; -1f is the same camera
                            // distance argument the join handler passes after unmounting.
                            if (mainPlayer.IsTeamLeader() && mainPlayer.IsOnMount())
                            {
                                mainPlayer.UnMount();
                                CameraLogicHelper.Instance.SetCameraDistance(-1f);
                            }
                            mainPlayer.ClearBind();
                            mainPlayer.OnMoveSpeedChange(team.MoveSpeed);
                        }
                    }
                    else
                    {
                        MessageTipManager.ShowTips(0x3ee, new object[0]);
                        ChatTool.AddTeamInfoChat(0x3ee, new object[0]);
                    }
                    // OnTeamDismiss runs after the speed change and before the events, so
                    // listeners see the team already cleared.
                    teamManager.OnTeamDismiss();
                    CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataChanged);
                    CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataRefresh);
                    CEventManager.Instance.FireEvent(EEventType.FireRefreshQuitTeamBtnShow);
                    CEventManager.Instance.FireEvent(EEventType.FireQuitTeamSucOrDismiss);
                    teamManager.CheckTeamMessageTypeAll();
                }
            }
        }
    }
}
