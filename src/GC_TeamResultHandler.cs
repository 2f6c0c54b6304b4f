/*
 * Turns a team operation result code from the server into player feedback: floating tips, team
 * chat lines, a few state changes and UI closes. The result integer is cast to OperateResult, and
 * each case picks tip and chat ids from whichever optional parameters are present. ParamLong
 * usually names a member by GUID, ParamString gives a player name, and ParamBool often decides
 * whether a floating tip goes with the chat line. Codes without a case do nothing. ShowTips maps a
 * path check failure code to a tip id and shows it both as a tip and as a chat line.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_TeamResultHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamResult result = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamResult;
        if (result != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
                if (mainPlayer != null)
                {
                    // Shared by all cases. It stays null when ParamLong is absent or its GUID is
                    // not a current member, and each case checks it before use.
                    TeamMemberUnit memberByGuid = null;
                    // Result arrives as an integer; a value outside the named enum members still
                    // casts and reaches the default case, which does nothing.
                    OperateResult operateResult = (OperateResult)result.Result;
                    // OR_KickOut is handled in its own switch ahead of the rest; it only shows a
                    // tip and returns.
                    switch (operateResult)
                    {
                        case OperateResult.OR_KickOut:
                            MessageTipManager.ShowTips(0x3e9, new object[0]);
                            return;
                    }
                    // Nothing follows this switch, so return and break both end the handler here.
                    switch (operateResult)
                    {
                        // This case and the next two only show a fixed tip and return, with no
                        // chat line or state change.
                        case OperateResult.OR_CreateExistTeamFail:
                            MessageTipManager.ShowTips(0x3ea, new object[0]);
                            return;

                        case OperateResult.OR_CreateSceneFail:
                            MessageTipManager.ShowTips(0x3eb, new object[0]);
                            return;

                        case OperateResult.OR_RealmLimit:
                            MessageTipManager.ShowTips(0x3f3, new object[0]);
                            return;

                        case OperateResult.OR_GiveLeader:
                            // The presence of ParamBool, not its value, picks between the two
                            // tips; every case in this switch tests ParamBoolSpecified and none
                            // reads ParamBool itself.
                            if (result.ParamBoolSpecified)
                            {
                                MessageTipManager.ShowTips(0x406, new object[0]);
                                return;
                            }
                            MessageTipManager.ShowTips(0x407, new object[0]);
                            return;

                        case OperateResult.OR_GiveLeaderSuccess:
                            // With ParamBool present, the tip names the member found by ParamLong,
                            // and the chat line adds the main player's own name and GUID. Without
                            // ParamBool, ParamString supplies a second player's name, and both
                            // that string and a found member are needed before anything is shown.
                            if (result.ParamBoolSpecified)
                            {
                                if (result.ParamLongSpecified)
                                {
                                    memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                                }
                                if (memberByGuid != null)
                                {
                                    MessageTipManager.ShowTips(0x403, new object[] { memberByGuid.Name });
                                    ChatTool.AddTeamInfoChat(0x404, new object[] { memberByGuid.Name, memberByGuid.CharGuid, mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                                }
                                break;
                            }
                            if (result.ParamLongSpecified)
                            {
                                memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                            }
                            if ((memberByGuid != null) && result.ParamStringSpecified)
                            {
                                MessageTipManager.ShowTips(0x404, new object[] { result.ParamString, memberByGuid.Name });
                                // ParamString carries only a name, so the GUID for the chat line
                                // is looked up by that name among the team members.
                                long memberGuidByName = teamManager.GetMemberGuidByName(result.ParamString);
                                ChatTool.AddTeamInfoChat(0x404, new object[] { result.ParamString, memberGuidByName, memberByGuid.Name, memberByGuid.CharGuid });
                            }
                            break;

                        case OperateResult.OR_BecomeLeader:
                            // Follows the same parameter logic as OR_GiveLeaderSuccess, with its
                            // own tip and chat ids.
                            if (result.ParamBoolSpecified)
                            {
                                if (result.ParamLongSpecified)
                                {
                                    memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                                }
                                if (memberByGuid != null)
                                {
                                    MessageTipManager.ShowTips(0x401, new object[] { memberByGuid.Name });
                                    ChatTool.AddTeamInfoChat(0x402, new object[] { memberByGuid.Name, memberByGuid.CharGuid, mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                                }
                                break;
                            }
                            if (result.ParamLongSpecified)
                            {
                                memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                            }
                            if ((memberByGuid != null) && result.ParamStringSpecified)
                            {
                                MessageTipManager.ShowTips(0x402, new object[] { result.ParamString, memberByGuid.Name });
                                long memberGuid = teamManager.GetMemberGuidByName(result.ParamString);
                                ChatTool.AddTeamInfoChat(0x402, new object[] { result.ParamString, memberGuid, memberByGuid.Name, memberByGuid.CharGuid });
                            }
                            break;

                        case OperateResult.OR_InTeamShip:
                            // This case, OR_AlreadyIn, OR_NeedOther, OR_Cancel and
                            // OR_CanntNoLeaveTeam each show only a fixed tip.
                            MessageTipManager.ShowTips(0x40d, new object[0]);
                            return;

                        case OperateResult.OR_RobberInJoinTeam:
                            // Shows nothing when ParamString is absent.
                            if (result.ParamStringSpecified)
                            {
                                MessageTipManager.ShowTips(0x3f4, new object[] { result.ParamString });
                            }
                            break;

                        case OperateResult.OR_InJoinTeam:
                            // A ParamLong that matches no member shows nothing; with no ParamLong,
                            // the chat line names the main player instead.
                            if (result.ParamLongSpecified)
                            {
                                memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                                if (memberByGuid == null)
                                {
                                    break;
                                }
                                ChatTool.AddTeamInfoChat(0x412, new object[] { memberByGuid.Name, memberByGuid.CharGuid });
                                // The chat line is added whenever the member is found; the
                                // floating tip appears only when ParamBool is also present.
                                if (result.ParamBoolSpecified)
                                {
                                    MessageTipManager.ShowTips(0x412, new object[] { memberByGuid.Name });
                                }
                                break;
                            }
                            ChatTool.AddTeamInfoChat(0x412, new object[] { mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                            break;

                        case OperateResult.OR_AlreadyIn:
                            MessageTipManager.ShowTips(0x41e, new object[0]);
                            return;

                        case OperateResult.OR_NeedOther:
                            MessageTipManager.ShowTips(0x41f, new object[0]);
                            return;

                        case OperateResult.OR_Cancel:
                            MessageTipManager.ShowTips(0x420, new object[0]);
                            return;

                        case OperateResult.OR_WaitLeaderKick:
                            if (result.ParamStringSpecified)
                            {
                                // The name in ParamString fills the tip; without it nothing is
                                // shown.
                                MessageTipManager.ShowTips(0x42b, new object[] { result.ParamString });
                            }
                            break;

                        case OperateResult.OR_PlayerOffline:
                            // A name in ParamString takes priority over ParamLong; when neither is
                            // present, nothing is shown.
                            if (result.ParamStringSpecified)
                            {
                                long memberGuid = teamManager.GetMemberGuidByName(result.ParamString);
                                ChatTool.AddTeamInfoChat(0x43a, new object[] { result.ParamString, memberGuid });
                                if (result.ParamBoolSpecified)
                                {
                                    MessageTipManager.ShowTips(0x43a, new object[] { result.ParamString });
                                }
                            }
                            else if (result.ParamLongSpecified)
                            {
                                memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                                if (memberByGuid == null)
                                {
                                    break;
                                }
                                // In the ParamLong branch, the tip names the member while the chat
                                // line carries the main player's own name and GUID.
                                MessageTipManager.ShowTips(0x438, new object[] { memberByGuid.Name });
                                ChatTool.AddTeamInfoChat(0x43a, new object[] { mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                            }
                            break;

                        case OperateResult.OR_GotoCopyScene:
                            // With ParamString the handler returns after the chat line. Otherwise,
                            // a found member from ParamLong gets a tip, and the chat line names
                            // the main player.
                            if (result.ParamStringSpecified)
                            {
                                if (result.ParamBoolSpecified)
                                {
                                    MessageTipManager.ShowTips(0x5dc2, new object[] { result.ParamString });
                                }
                                long memberGuid = teamManager.GetMemberGuidByName(result.ParamString);
                                ChatTool.AddTeamInfoChat(0x5dc2, new object[] { result.ParamString, memberGuid });
                                return;
                            }
                            if (result.ParamLongSpecified)
                            {
                                memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                                if (memberByGuid == null)
                                {
                                    break;
                                }
                                MessageTipManager.ShowTips(0x5dc0, new object[] { memberByGuid.Name });
                                ChatTool.AddTeamInfoChat(0x5dc2, new object[] { mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                            }
                            break;

                        case OperateResult.OR_GotoCopySceneNotify:
                        {
                            // Only a chat line is added here, and only when ParamString supplies a
                            // name.
                            if (!result.ParamStringSpecified)
                            {
                                break;
                            }
                            long memberGuid = teamManager.GetMemberGuidByName(result.ParamString);
                            ChatTool.AddTeamInfoChat(0x5dc0, new object[] { result.ParamString, memberGuid });
                            return;
                        }
                        case OperateResult.OR_GiveConfirm:
                        {
                            // Without a name, the chat line names the main player. With a name,
                            // the tip depends on ParamBool, and the chat line carries that name
                            // and the GUID found for it.
                            if (!result.ParamStringSpecified)
                            {
                                ChatTool.AddTeamInfoChat(0x5dc1, new object[] { mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                                break;
                            }
                            if (result.ParamBoolSpecified)
                            {
                                MessageTipManager.ShowTips(0x5dc1, new object[] { result.ParamString });
                            }
                            long guidByName = teamManager.GetMemberGuidByName(result.ParamString);
                            ChatTool.AddTeamInfoChat(0x5dc1, new object[] { result.ParamString, guidByName });
                            break;
                        }
                        case OperateResult.OR_CanntNoLeaveTeam:
                            // Same tip as the branch of OR_CanntNoLeaveTeam2 that has no
                            // ParamString, but without a chat line.
                            MessageTipManager.ShowTips(0x43d, new object[0]);
                            return;

                        case OperateResult.OR_CanntNoLeaveTeam2:
                        {
                            // Without ParamString, a tip and a chat line naming the main player
                            // appear; with ParamString, only a chat line naming that player
                            // appears.
                            if (!result.ParamStringSpecified)
                            {
                                MessageTipManager.ShowTips(0x43d, new object[0]);
                                ChatTool.AddTeamInfoChat(0x43e, new object[] { mainPlayer.BaseAttr.RoleName, mainPlayer.GUID });
                                break;
                            }
                            long memberGuid = teamManager.GetMemberGuidByName(result.ParamString);
                            ChatTool.AddTeamInfoChat(0x43e, new object[] { result.ParamString, memberGuid });
                            return;
                        }
                        case OperateResult.OR_GotoCopySceneSuccess:
                            if (result.ParamLongSpecified)
                            {
                                // The position is read before the member lookup and is sent to
                                // listeners even when the lookup fails; in that case only the flag
                                // and the messages are skipped.
                                int memberPosition = teamManager.GetMemberPosition(result.ParamLong);
                                memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                                if (memberByGuid != null)
                                {
                                    // Marking AcceptGoToCopyScene stores the acceptance in the
                                    // member's team state, not only in the messages.
                                    memberByGuid.AcceptGoToCopyScene = true;
                                    MessageTipManager.ShowTips(0x43f, new object[] { memberByGuid.Name });
                                    ChatTool.AddTeamInfoChat(0x43f, new object[] { memberByGuid.Name, memberByGuid.CharGuid });
                                }
                                CEventManager.Instance.FireEvent<int>(EEventType.FireTeamAcceptEntry, memberPosition);
                            }
                            break;

                        case OperateResult.OR_GotoCopySceneRefuse:
                            // The auto-refuse flag is reset and UI 220 is closed before the
                            // ParamLong check, so both happen even when no member is named.
                            teamManager.AutoRefuseGotoCopyScene = false;
                            UIManager.CloseUI(220, true, false, null, new object[0]);
                            if (result.ParamLongSpecified)
                            {
                                memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                                if (memberByGuid != null)
                                {
                                    MessageTipManager.ShowTips(0x440, new object[] { memberByGuid.Name });
                                    ChatTool.AddTeamInfoChat(0x440, new object[] { memberByGuid.Name, memberByGuid.CharGuid });
                                }
                            }
                            break;

                        case OperateResult.OR_FindPathFailed:
                        {
                            if (result.ParamStringSpecified)
                            {
                                // ParamString carries an ECSCheckResult code as decimal text. A
                                // value that fails to parse leaves through break and skips the
                                // flag reset and UI close below; an absent ParamString goes
                                // straight to them.
                                int result3 = -1;
                                if (!int.TryParse(result.ParamString, out result3))
                                {
                                    break;
                                }
                                if (result.ParamLongSpecified)
                                {
                                    memberByGuid = teamManager.GetMemberByGuid(result.ParamLong);
                                    if (memberByGuid != null)
                                    {
                                        string userName = memberByGuid.Name;
                                        // When the named member is the main player, a dictionary
                                        // string replaces the name. When the GUID matches no
                                        // member, the same string is shown with the main player's
                                        // GUID.
                                        if (memberByGuid.CharGuid == mainPlayer.GUID)
                                        {
                                            userName = StrDictionary.GetClientDictionaryString("#{1662070}", new object[0]);
                                        }
                                        ShowTips((Shark.ECSCheckResult)result3, userName, memberByGuid.CharGuid);
                                    }
                                    else
                                    {
                                        ShowTips((Shark.ECSCheckResult)result3, StrDictionary.GetClientDictionaryString("#{1662070}", new object[0]), mainPlayer.GUID);
                                    }
                                }
                            }
                            // Reached when ParamString is absent, or after a successful parse
                            // whether or not a tip was shown.
                            teamManager.AutoRefuseGotoCopyScene = false;
                            UIManager.CloseUI(220, true, false, null, new object[0]);
                            break;
                        }
                        // Codes with no case here produce no feedback.
                        default:
                            return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a path check failure code to its tip id. Each matched value shows that tip with the
    /// user name and adds a team chat line with the name and GUID. Any ECSCheckResult not listed
    /// leaves tipId at -1, so nothing is shown. For example, ECS_Failed_OnBoat selects 0x214c,
    /// which is positive, so both the tip and the chat line appear.
    /// </summary>
    public static void ShowTips(ECSCheckResult vResult, string strUserName, long lGuid)
    {
        int tipId = -1;
        if (vResult == ECSCheckResult.ECS_Failed_Laid_Yet)
        {
            tipId = 0x2149;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Buff_Forbidden)
        {
            tipId = 0x214b;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_OnFly)
        {
            tipId = 0x2172;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_OnBoat)
        {
            tipId = 0x214c;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_RideWizard_Silver_Already)
        {
            tipId = 0x21fd;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_RideWizard_Gold_Already)
        {
            tipId = 0x214e;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_RideWizard_Diamond_Already)
        {
            tipId = 0x2151;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_RideWizard_NightmareMount_Already)
        {
            tipId = 0x13ba;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_RideWizard_NightmareMountSkill_Already)
        {
            tipId = 0x13bc;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_RideWizard_GambleMount_Already)
        {
            tipId = 0x13bb;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Ride_Already)
        {
            tipId = 0x2164;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Ride_Action_Prohibition)
        {
            tipId = 0x2165;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Ride_Back_Seat_Full)
        {
            tipId = 0x2166;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Ride_Flag)
        {
            tipId = 0x1583d2;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Ride_Low_Level)
        {
            tipId = 0x422;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Ride_Continous_Jump)
        {
            tipId = 0x2167;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Wizard_Forbiden)
        {
            tipId = 0x420;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Wizard_NotOnGround)
        {
            tipId = 0x41f;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Ride_NotOnGround)
        {
            tipId = 0x182b9;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Ride_IsSlip)
        {
            tipId = 0x423;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_FaZhenJiHuo)
        {
            tipId = 0x16f40;
        }
        else if (vResult == ECSCheckResult.ECS_Failed_Wizard_Forbidden_Scene)
        {
            tipId = 0x408b;
        }
        // Every id assigned above is positive, so this test only filters out the unmatched -1.
        if (tipId > 0)
        {
            MessageTipManager.ShowTips(tipId, new object[] { strUserName });
            ChatTool.AddTeamInfoChat(tipId, new object[] { strUserName, lGuid });
        }
    }
}
