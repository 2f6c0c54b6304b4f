/*
 * Applies a server notice that a member joined the player's team. The member is added to
 * TeamManager, listeners are told which slot changed, and once the team is full any pending
 * applicants are cleared. A tip and a team chat line announce the newcomer unless the message
 * marks the join as part of login. If the main player leads a team that is now full, and its
 * auto-match target names a copy scene, the client asks to enter that scene. This happens only
 * when the current scene allows copy-scene entry and that copy scene is not on cooldown.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;
using ixlavo.hotfix;

internal class GC_AddTeamMemberHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddTeamMember member = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddTeamMember;
        if (member != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                // The return value of OnNewMemberAdd becomes the FireTeamMemberEntry argument, so
                // listeners get whatever position it reports for the new member.
                int num = teamManager.OnNewMemberAdd(member.TeamMemData);
                // Auto-match is turned off locally once three or more members are present; the
                // join and applicant handlers use the same threshold of three.
                if (teamManager.MemberCount >= 3)
                {
                    teamManager.AutoMatch = false;
                }
                CEventManager.Instance.FireEvent<int>(EEventType.FireTeamMemberEntry, num);
                CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataRefresh);
                if (teamManager.IsTeamFull())
                {
                    teamManager.CleanUpApplicant();
                    CEventManager.Instance.FireEvent(EEventType.FireTeamReqListRefresh);
                }
                // Runs when LoginJoin is absent or false; only a specified, true LoginJoin
                // suppresses both the tip and the chat line.
                if (!member.LoginJoinSpecified || !member.LoginJoin)
                {
                    MessageTipManager.ShowTips(0x3ed, new object[] { member.TeamMemData.UserName, Utils.GetLvlString(member.TeamMemData.Level, true) });
                    ChatTool.AddTeamInfoChatContainLevel(0x3ed, new object[] { member.TeamMemData.UserName, Utils.GetLvlString(member.TeamMemData.Level, true), member.TeamMemData.UserGuid });
                }
                Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if (mainPlayer != null)
                {
                    if (mainPlayer.IsTeamLeader() && teamManager.IsTeamFull())
                    {
                        // AutoMatchTargetId is the key into the team platform table; a missing row
                        // or a CopySceneID of zero or less skips the entry request.
                        Tab_TeamPlatform dataById = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(teamManager.AutoMatchTargetId);
                        if ((dataById != null) && (dataById.CopySceneID > 0))
                        {
                            Tab_SceneClass class2 = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CurSceneClassId);
                            if (((class2 != null) && class2.CanEnterCopyScene) && !GameManager.gameManager.IsCopySceneCD(dataById.CopySceneID, false))
                            {
                                teamManager.RequestEnterCopyScene(dataById.CopySceneID);
                            }
                        }
                    }
                }
            }
        }
    }
}
