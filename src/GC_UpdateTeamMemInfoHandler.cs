/*
 * Applies a partial update to one team member: each field the server marks as specified is copied
 * onto the member's TeamMemberUnit, and absent fields keep their values. A changeAvatar flag
 * records whether any appearance field changed. Listeners receive the member GUID and that flag in
 * one FireTeamMemberInfoUpdate event. Updates for a GUID that is not in the team are dropped
 * without an event.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_UpdateTeamMemInfoHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateTeamMemInfo info = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateTeamMemInfo;
        if (info != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                TeamMemberUnit memberByGuid = teamManager.GetMemberByGuid(info.UserGuid);
                if (memberByGuid != null)
                {
                    // Set by changes to avatar color, model, weapon, star count or wing; level,
                    // realm, HP, online state, scene and team-ship changes leave it false. For
                    // example, an update carrying only CurHp and MaxHp fires the event with false.
                    bool changeAvatar = false;
                    if (info.LevelSpecified)
                    {
                        memberByGuid.Level = info.Level;
                    }
                    if (info.RealmSpecified)
                    {
                        memberByGuid.Realm = info.Realm;
                    }
                    if (info.AvatarColorChangeSpecified)
                    {
                        // AvatarColorChangeSpecified alone decides whether AvatarColorInfo is
                        // copied.
                        memberByGuid.AvatarColorInfo = info.AvatarColorInfo;
                        changeAvatar = true;
                    }
                    if (info.ModelIdSpecified)
                    {
                        memberByGuid.ModelId = info.ModelId;
                        changeAvatar = true;
                    }
                    if (info.WeaponIdSpecified)
                    {
                        memberByGuid.WeaponId = info.WeaponId;
                        changeAvatar = true;
                    }
                    if (info.CurHpSpecified)
                    {
                        memberByGuid.CurHp = info.CurHp;
                    }
                    if (info.MaxHpSpecified)
                    {
                        memberByGuid.MaxHp = info.MaxHp;
                    }
                    if (info.OnLineSpecified)
                    {
                        memberByGuid.Online = info.OnLine;
                    }
                    if (info.SceneClassIdSpecified)
                    {
                        memberByGuid.SceneClassId = info.SceneClassId;
                    }
                    if (info.SceneInstIdSpecified)
                    {
                        memberByGuid.SceneInstId = info.SceneInstId;
                    }
                    if (info.InTeamShipSpecified)
                    {
                        // The new value is stored before the announcement, so the tip below
                        // reflects the updated team-ship state.
                        memberByGuid.InTeamShip = info.InTeamShip;
                        // Boarding or leaving the team ship is announced unless OnJoinSend is
                        // present and true, in which case the state is stored silently.
                        if (!info.OnJoinSendSpecified || !info.OnJoinSend)
                        {
                            if (memberByGuid.InTeamShip)
                            {
                                MessageTipManager.ShowTips(0x410, new object[] { memberByGuid.Name });
                                ChatTool.AddTeamInfoChat(0x410, new object[] { memberByGuid.Name, memberByGuid.CharGuid });
                            }
                            else
                            {
                                MessageTipManager.ShowTips(0x411, new object[] { memberByGuid.Name });
                                ChatTool.AddTeamInfoChat(0x411, new object[] { memberByGuid.Name, memberByGuid.CharGuid });
                            }
                        }
                    }
                    if (info.StarCountSpecified)
                    {
                        memberByGuid.StarCount = info.StarCount;
                        changeAvatar = true;
                    }
                    if (info.WingIdSpecified)
                    {
                        memberByGuid.WingId = info.WingId;
                        changeAvatar = true;
                    }
                    // Fired once per message for an existing member, even when no field was
                    // specified.
                    CEventManager.Instance.FireEvent<long, bool>(EEventType.FireTeamMemberInfoUpdate, info.UserGuid, changeAvatar);
                }
            }
        }
    }
}
