/*
 * Client-side network message handlers, each exposing a static Execute(object, NetConnection) that
 * casts the incoming message to its expected type and returns silently when the cast fails. They
 * then update shared client state held by GameManager (the player data pool, TeamManager,
 * AutoSearch) or scene objects found through ObjManager, and notify listeners through
 * CEventManager events, tips or chat lines. The handlers share nothing with each other. They
 * communicate only through those managers, so a handler must store its data before firing its
 * event, because listeners read the stored state. A few handlers open UI with a callback that
 * builds display data later, or send a reply message when the user answers a box. The conn
 * argument is never read.
 */
using Shark;
using System;
using System.Collections.Generic;
using static Shark.GC_DispatchEventList;
using Lidgren.Network;
using Games.LogicObj;
using UnityEngine;

class GC_ImproveZhenFa_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        // The as cast yields null when the dispatcher passes any other message type, and the
        // handler then returns without touching state or firing events.
        var message = (msg as GC_SearchFriend_Ret.GC_ImproveZhenFa_Ret);
        if (message == null) return;

        ZhenFaData zhenFaData = GameManager.gameManager.PlayerDataPool.ZhenFaData;
        if (zhenFaData == null) return;
        // The improvement is applied to the pool's ZhenFaData before OnImproveTeamZhenFa fires, so
        // listeners read the updated data.
        zhenFaData.ImproveZhenFa(message.ZhenFaData);
        CEventManager.Instance.FireEvent(EEventType.OnImproveTeamZhenFa);
    }
}

class GC_ChangeZhenFa_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_ChangeZhenFa_Ret);
        if (message == null) return;

        ZhenFaData zhenFaData = GameManager.gameManager.PlayerDataPool.ZhenFaData;
        if (zhenFaData == null) return;
        // When no TeamManager exists the handler returns before firing the event, even though
        // ZhenFaData does not use it.
        if (GameManager.gameManager.TeamManager == null) return;
        // Only a message with SelfRequestSpecified changes the local selection. For any other
        // message the event still fires but ZhenFaData is left as it was.
        if (message.SelfRequestSpecified)
        {
            zhenFaData.ChangeZhenFa(message.ZhenFaId);
        }

        CEventManager.Instance.FireEvent(EEventType.OnChangeTeamZhenFa);
    }
}

class GC_RetTeamerPosits_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_RetTeamerPosits);
        if (message == null) return;

        // The whole message goes out as the event argument and nothing is stored, so only
        // listeners subscribed at this moment see the positions.
        CEventManager.Instance.FireEvent(EEventType.OnRecvTeamMemberPosit, message);
    }
}

class GC_SelectTeamShip_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_SelectTeamShip_Ret);
        if (message == null) return;
        // The selection is stored and the event fired first. If the id has no Tab_TeamShip row,
        // the selection still changes but tip 1057 is not shown.
        GameManager.gameManager.PlayerDataPool.TeamShipData.SetSelectedIndex(message.TeamShipId);
        CEventManager.Instance.FireEvent(EEventType.OnSlectTeamShip);

        var tabData = DataInstance<Tab_TeamShip>.Instance.GetDataById(message.TeamShipId);
        if (tabData != null)
            MessageTipManager.ShowTips(1057, tabData.Name);
        
    }
}

class GC_GetTeamShipHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_GetTeamShip);
        if (message == null) return;

        // The new ship data is added before the event. The tip looks up the id carried inside that
        // data and is skipped when the table has no row.
        GameManager.gameManager.PlayerDataPool.TeamShipData.AddData(message.TeamShipData);
        CEventManager.Instance.FireEvent(EEventType.OnGetTeamShip);

        var tabData = DataInstance<Tab_TeamShip>.Instance.GetDataById(message.TeamShipData.TeamShipId);
        if (tabData != null)
            MessageTipManager.ShowTips(1061, tabData.Name);
    }
}

class GC_AskBoardTeamShipHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_AskBoardTeamShip);
        if (message == null) return;

        TeamManager teamManager = GameManager.gameManager.TeamManager;
        if (teamManager == null) return;

        // The ship id is recorded on the TeamManager before ShowJoinTeamShip receives the message.
        teamManager.TeamShipId = message.TeamShipId;

        teamManager.ShowJoinTeamShip(message);
    }
}

class GC_BoardTeamShip_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_BoardTeamShip_Ret);
        if (message == null) return;

        TeamManager teamManager = GameManager.gameManager.TeamManager;
        if (teamManager == null) return;

        // The ship id part and the boarding part are handled independently. A message may carry
        // either, both or neither, and OnBoardTeamShip fires at the end in every case once a
        // TeamManager exists.
        if (message.TeamShipIdSpecified)
        {
            teamManager.TeamShipId = message.TeamShipId;

            // A negative id clears the team ship state, fires the leave event and adds chat entry
            // 1081. A non-negative id only stores the value unless the leader flag below applies.
            if (message.TeamShipId < 0)
            {
                teamManager.CleanUpTeamShip();
                CEventManager.Instance.FireEvent(EEventType.OnLeaveTeamSucc);

                ChatTool.AddTeamInfoChat(1081);
            }
            else if (message.LeaderSendSpecified && message.LeaderSend)
            {
                // When the leader-sent flag is present and true, chat entry 1080 names the current
                // leader. It is skipped if the leader's guid has no member entry.
                TeamMemberUnit tmu = teamManager.GetMemberByGuid(teamManager.GuidTeamLeader);
                if (tmu != null)
                {
                    ChatTool.AddTeamInfoChat(1080, tmu.Name, tmu.CharGuid);
                }
            }
        }

        if (message.InTeamShipSpecified)
        {
            teamManager.InTeamShip = message.InTeamShip;

            // Tips, chat, camera and auto-search work below need the main player. Without one,
            // InTeamShip is still stored but nothing else in this block runs.
            Obj_MainPlayer obj = Singleton<ObjManager>.Instance.MainPlayer;
            if (obj != null)
            {
                if (message.InTeamShip)
                {
                    MessageTipManager.ShowTips(1043);

                    ChatTool.AddTeamInfoChat(1040, obj.BaseAttr.RoleName, obj.GUID);

                    if (CameraLogic.Instance != null)
                    {
                        // Client config row 13 supplies the camera distance applied on boarding.
                        // When the CameraLogic instance or the row is missing, the distance is
                        // left unchanged.
                        Tab_ClientConfig dataById = DataInstance<Tab_ClientConfig>.Instance.GetDataById(13);
                        if (dataById != null)
                            CameraLogicHelper.Instance.SetCameraDistance(dataById.Param);
                    }

                    obj.LeaveAutoCombat();

                    // Only the leader resumes a pending ship auto-search. If the cached entry has
                    // an end point, the search is finished from it and the cache cleared; without
                    // an end point the cache is kept.
                    if (obj.IsTeamLeader())
                    {
                        AutoSearch.SceneChangeCached cached = GameManager.gameManager.AutoSearch.TeamShipCached;
                        if (cached.endPoint != null)
                        {
                            GameManager.gameManager.AutoSearch.BoardTeamShipFinishAutpSearch(cached);
                            GameManager.gameManager.AutoSearch.CleanTeamShipCache();
                        }
                    }
                }
                else
                {
                    MessageTipManager.ShowTips(1044);

                    // The condition reduces to: no ship id in the message, or a non-negative one.
                    // So chat 1041 is skipped exactly when the negative-id branch above has
                    // already added chat 1081 for the same message.
                    if (!message.TeamShipIdSpecified ||(message.TeamShipIdSpecified && message.TeamShipId >= 0))
                        ChatTool.AddTeamInfoChat(1041, obj.BaseAttr.RoleName, obj.GUID);

                    teamManager.CheckTeamMessageType(TeamManager.TeamMessageType.TeamShip);
                    CameraLogicHelper.Instance.SetCameraDistance(-1f);

                    // On leaving, the leader's cached ship auto-search is dropped whether or not
                    // it had an end point.
                    if (obj.IsTeamLeader())
                    {
                        GameManager.gameManager.AutoSearch.CleanTeamShipCache();
                    }
                }
            }
        }


        CEventManager.Instance.FireEvent(EEventType.OnBoardTeamShip);
    }
}


class GC_GetOffTeamShipHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_GetOffTeamShip);
        if (message == null)
            return;

        TeamManager teamManager = GameManager.gameManager.TeamManager;
        if (teamManager == null)
            return;

     }
}

class GC_GetOffTeamShipFlyHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_GetOffTeamShipFly);
        if (message == null)
            return;

        // Any object that is not an Obj_OtherPlayer, including no object at all, makes the cast
        // null and the message is ignored.
        Obj_OtherPlayer obj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(message.ObjId) as Obj_OtherPlayer;
        if (null == obj)
            return;
        // Only a true Flying flag does anything. The wing model is initialised before the player
        // is put into fly idle at the position built from the three message coordinates.
        if(message.Flying)
        {
            obj.InitWingModel();
            obj.GoToFlyIdle(new Vector3(message.PosX,message.PosY,message.PosZ),Vector3.zero,Vector3.zero,0,-1,false);
            // The log entry is added only for objects whose type is OBJTYPE_CHARACTER.
            if(obj.ObjType == Shark.GateServer.Enu_ObjType.OBJTYPE_CHARACTER)
            ClientLogLogic.AddLog(ClientLogType.Action_FlyIdle);
        }
    }
}

class GC_TeamShipFlyHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_TeamShipFly);
        if (message == null)
            return;

        Obj_OtherPlayer player = Singleton<ObjManager>.Instance.FindObjCharacterInScene(message.ObjId) as Obj_OtherPlayer;
        // The flag is copied for true and false alike. The fly action is logged only for character
        // objects, whichever value was set.
        if(player !=null)
        player.IsFlying = message.Flying;

        if (player != null && player.ObjType == Shark.GateServer.Enu_ObjType.OBJTYPE_CHARACTER)
            ClientLogLogic.AddLog(ClientLogType.Action_Fly);
    }
}

class GC_TeamFollow_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_TeamFollow_Ret);
        if (message == null) return;

        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
            return;
        // The follow target position is built from the message coordinates, and the message's
        // flying state is passed through with it.
        player.EnterTeamFollow(message.LeaderObjId, new Vector3(message.PosX, message.PosY, message.PosZ), message.IsFlying, true);
    }
}

class GC_SyncTeamInfoHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_SyncTeamInfo);
        if (message == null) return;

        TeamManager tm = GameManager.gameManager.TeamManager;
        if (tm == null)
            return;

        // Team state is rebuilt from scratch. CleanUp comes first so earlier members and
        // applicants do not survive, then members and settings are applied from the message.
        // UpdateApplicantList runs after AddApplicant so it sees the new entries.
        tm.CleanUp();
        tm.OnJoinTeam(message.TeamId, message.TeamLeader, message.TeamMemberList);
        tm.AddApplicant(message.ApplicantList);
        tm.UpdateApplicantList();
        tm.AutoMatchTargetId = message.TargetId;
        tm.MinLimit = message.MinLimit;
        tm.MaxLimit = message.MaxLimit;
        tm.AutoMatch = message.IsAutoMatch;
        tm.TeamShipId = message.TeamShipId;
        tm.InTeamShip = message.IsInTeamShip;

        // The binding refresh runs last, after every team field is set. Without a main player the
        // team data is still fully updated.
        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
            return;
        player.UpdateAllBind();
    }
}


class GC_GetSameSceneUserInfoHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_GetSameSceneUserInfo);
        if (message == null) return;

        // Only the user list is forwarded as the event argument; nothing is stored.
        CEventManager.Instance.FireEvent(EEventType.OnRecvSameSceneUserCount, message.UserList);
    }
}

class GC_MemberUrgeTeamLeaderHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_MemberUrgeTeamLeader);
        if (message == null) return;

        TeamManager tm = GameManager.gameManager.TeamManager;
        if (tm == null)
            return;

        // A guid that is not among the current members shows no tip.
        TeamMemberUnit member = tm.GetMemberByGuid(message.MemberGuid);
        if (member == null)
            return;
        MessageTipManager.ShowTips(1042, member.Name);
    }
}


public class GC_UserAutoMatch_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_UserAutoMatch_Ret);
        if (message == null) return;

        TeamManager tm = GameManager.gameManager.TeamManager;
        if (tm == null)
            return;

        // The old target is kept so a tip shows only when the target changes. A missing target id
        // is stored as -1. Example: old 5 and no target gives -1, which differs, and since -1 is
        // not above 0 tip 1050 shows. Old 5 and target 5 gives no tip. Both events fire every
        // time.
        int oldTargetId = tm.UserAutoMatchTargetId;
        tm.UserAutoMatchTargetId = message.TargetIdSpecified ? message.TargetId : -1;
        if (oldTargetId != tm.UserAutoMatchTargetId)
        {
            if (tm.UserAutoMatchTargetId > 0)
            {
                MessageTipManager.ShowTips(1051);
            }
            else
            {
                MessageTipManager.ShowTips(1050);
            }
        }
        CEventManager.Instance.FireEvent(EEventType.TeamTarget);
        CEventManager.Instance.FireEvent(EEventType.OnLeaveTeamSucc);
    }
}
public class GC_LevelUpTianFu_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_LevelUpTianFu_Ret);
        if (message == null) return;
        // The server's level and point values are written before the level-up event. Red-point
        // data is then rechecked before its own event, so both sets of listeners see fresh state.
        GameManager.gameManager.PlayerDataPool.TianFuData.LevelUpTianFu(message.Id, message.Level, message.Point);
        CEventManager.Instance.FireEvent(EEventType.OnTianFuLevelUp, message.Id);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        CEventManager.Instance.FireEvent(EEventType.OnTianFuRedPoint);
    }
}
public class GC_ResetTianFu_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_ResetTianFu_Ret);
        if (message == null) return;
        // The reset stores the unused points before OnTianFuReset, followed by the same red-point
        // recheck and event.
        GameManager.gameManager.PlayerDataPool.TianFuData.ResetTianFu(message.UnusePoint);
        CEventManager.Instance.FireEvent(EEventType.OnTianFuReset);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        CEventManager.Instance.FireEvent(EEventType.OnTianFuRedPoint);
    }
}
public class GC_AddTianFuPointHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_AddTianFuPoint);
        if (message == null) return;
        // Only the unused point count is set. No level or reset event fires, just the red-point
        // recheck and its event.
        GameManager.gameManager.PlayerDataPool.TianFuData.SetUnusePoint(message.Point);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
        CEventManager.Instance.FireEvent(EEventType.OnTianFuRedPoint);
    }
}
class GC_RetTowerData_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_RetTowerData);
        if (message == null) return;

        // The whole message is forwarded as the event argument without being stored.
        CEventManager.Instance.FireEvent(EEventType.OnTowerDataReturn, message);
    }
}

class GCCopySceneEndHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_CopySceneEnd gccPson = (msg as GC_SearchFriend_Ret.GC_CopySceneEnd);
        // The end message is queued in CopySceneEndData and the game-wide end flag is set. No
        // event fires here.
        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(gccPson);
        GameManager.Instance.IsCopySceneEnd = true;
    }
}

class GCCopySceneStartHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_CopySceneStart gccsrs = msg as GC_SearchFriend_Ret.GC_CopySceneStart;
        if (gccsrs == null) return;

        // UI 128 is closed and UI 129 shown. The message travels in the callback's parameter
        // array, so the title and countdown are computed only when the panel callback runs.
        UIManager.CloseUI(128, true);
        UIManager.ShowUI(129, OnShowTowerCountDownEnterPanel, new object[] { gccsrs });
        // The start time is stored immediately, independent of when or whether the panel callback
        // runs.
        GameManager.Instance.CopySceneStartTime = gccsrs.StartTime;
    }

    private static void OnShowTowerCountDownEnterPanel(bool bSucc, System.Object[] param)
    {
        // The message comes back as param[0], exactly as Execute placed it; bSucc is not
        // consulted.
        GC_SearchFriend_Ret.GC_CopySceneStart gccsrs = param[0] as GC_SearchFriend_Ret.GC_CopySceneStart;
        if (gccsrs == null)
            return;

        string titleName = "";
        // A tower id takes priority over a scene class id. A tower title joins TowerName and Name
        // with a middle dot, and OnStartBattle fires with true even if no tower row exists. With
        // neither id present, the title stays empty.
        if (gccsrs.TowerIdSpecified)
        {
            Tab_CopySceneTower towerData = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(gccsrs.TowerId);
            if (towerData != null)
            {
                titleName = towerData.TowerName + "·" + towerData.Name;
            }
            CEventManager.Instance.FireEvent(EEventType.OnStartBattle, true);
        }
        else if (gccsrs.SceneClassIdSpecified)
        {
            Tab_SceneClass sceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(gccsrs.SceneClassId);
            if (sceneClass != null)
            {
                titleName = sceneClass.Name;
            }
        }
        // The countdown is the start time minus the current server time, divided by 1000 and
        // truncated toward zero. A difference of 12,500 gives 12, -800 gives 0, and -1,500 gives
        // -1.
        int totalEnterTime = (int)((gccsrs.StartTime - ServerTimeHelper.CurServerTime) / 1000);
        CEventManager.Instance.FireEvent(EEventType.TowerUIData, totalEnterTime, titleName);
    }
}

class GCGatherTeamMemHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_GatherTeamMem gcMsg = (msg as GC_SearchFriend_Ret.GC_GatherTeamMem);
        // The box shows a dictionary title with empty body text, and the message is handed to both
        // callbacks as their parameter.
        string titleStr = StrDictionary.GetClientDictionaryString("#{24003}");
        MessageBoxLogic.OpenOKCancelBox(titleStr, "", OnGatherMemClickOk, OnGatherMemClickCancle, gcMsg);
    }
    
    /// <summary>
    /// Accepting echoes the target position and scene back with Result 1. Nothing is sent when
    /// there is no main player or the parameter is not the expected message type.
    /// </summary>
    public static void OnGatherMemClickOk(object param)
    {
        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        GC_SearchFriend_Ret.GC_GatherTeamMem gcMsg = param as GC_SearchFriend_Ret.GC_GatherTeamMem;
        if (player != null && gcMsg != null)
        {
            GC_SearchFriend_Ret.CG_GatherTeamMem request = new GC_SearchFriend_Ret.CG_GatherTeamMem();
            request.TargetPosX = gcMsg.TargetPosX;
            request.TargetPosZ = gcMsg.TargetPosZ;
            request.TargetSceneClassId = gcMsg.TargetSceneClassId;
            request.TargetSceneInstId = gcMsg.TargetSceneInstId;
            request.Result = 1;
            NetworkSystem.Instance.SendMessage(request);
        }
    }

    public static void OnGatherMemClickCancle(object param)
    {
        // Declining sends Result -1 with no target fields, and sends it even when no main player
        // exists.
        GC_SearchFriend_Ret.CG_GatherTeamMem request = new GC_SearchFriend_Ret.CG_GatherTeamMem();
        request.Result = -1;
        NetworkSystem.Instance.SendMessage(request);
    }
}

class GC_GetCSRankHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_GetCSRank gc = msg as GC_SearchFriend_Ret.GC_GetCSRank;
        if(gc == null)
        {
            return;
        }
        // Only RankData is forwarded; nothing is stored locally.
        CEventManager.Instance.FireEvent(EEventType.GC_GetCSRank, gc.RankData);
    }
}
class GC_TowerFirstTimeReward_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_TowerFirstTimeReward_Ret);

        if (message == null)
            return;

        CEventManager.Instance.FireEvent(EEventType.GC_TowerFirstTimeReward_Ret, message);
    }
}
public class GC_InitWorldBossDataHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_InitWorldBossData);

        if (message == null)
            return;
        // The boss list is initialised first, then the totem times, then every ShenShiBossTime
        // entry, each passed to SetShenShiBossTime with a fixed first argument of 2. Both events
        // fire only after all data is set, and the rank update is given -1 rather than a boss id.
        GameManager.gameManager.PlayerDataPool.WorldBossData.Init(message.List);  
    
        GameManager.gameManager.PlayerDataPool.WorldBossData.SetTuTengTime(message.RefreshTime , message.LifeTime);
        //设置神使Boss数据
        GameManager.gameManager.PlayerDataPool.WorldBossData.SetShenShiTuTengTime(message.ShenShiTuTengTime);
        for (int i = 0; i < message.ShenShiBossTime.Count; i++)
        {
            GameManager.gameManager.PlayerDataPool.WorldBossData.SetShenShiBossTime(2, message.ShenShiBossTime[i]);
        }
        CEventManager.Instance.FireEvent(EEventType.WorldBOSS_InitData);

        CEventManager.Instance.FireEvent(EEventType.WorldBOSS_UpdateRank, -1);
    }
}
public class GC_WorldBossDieHalder
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_WorldBossDie);

        if (message == null)
            return;

        // The dead boss is recorded before the two events fire, each carrying the same BossId.
        GameManager.gameManager.PlayerDataPool.WorldBossData.AddNewDieBoss(message.BossData);
        CEventManager.Instance.FireEvent(EEventType.WorldBOSS_BossDie, message.BossData.BossId);
        CEventManager.Instance.FireEvent(EEventType.WorldBOSS_UpdateBossState, message.BossData.BossId);
    }
}
public class GC_GoToWolrdBossHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_GoToWolrdBoss);
        if (message == null)
            return;

        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player != null)
        {
            // The request gets the boss id, scene instance and x/z position only. Nothing happens
            // without a main player.
            player.RequestGotoBoss(message.BossId, message.SceneInstId, message.PosX, message.PosZ);
        }
    }
}
public class GC_GoToPosition_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_GoToPosition);
        if (message == null)
            return;

        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player != null)
        {
            player.RequestGoToPosition(message.SceneId, message.SceneInstId, message.PosX, message.PosZ);
        }
    }
}


public class GC_AttentionWorldBoss_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_AttentionWorldBoss_Ret);
        if (message == null)
            return;

        // The same BossId and Add flag reach both the stored data and the event, so listeners
        // match what was stored.
        GameManager.gameManager.PlayerDataPool.WorldBossData.AttentionWorldBoss(message.BossId, message.Add);
        CEventManager.Instance.FireEvent(EEventType.WorldBOSS_BossAttention, message.BossId, message.Add);
    }
}
public class GC_WorldBossDamageListHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_WorldBossDamageList);
        if (message == null)
            return;

        // The list is stored under the boss id, and the event carries that id so listeners can
        // refresh just that boss's ranking.
        GameManager.gameManager.PlayerDataPool.WorldBossData.InitDamageList(message.WorldBossId, message.List);

        CEventManager.Instance.FireEvent(EEventType.WorldBOSS_UpdateRank, message.WorldBossId);
    }
}

public class GC_WorldBossRefreshHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_WorldBossRefresh);
        if (message == null)
            return;

        GameManager.gameManager.PlayerDataPool.WorldBossData.RefreshWorldBoss(message.SceneId);
        CEventManager.Instance.FireEvent(EEventType.WorldBOSS_BossRefresh, message.SceneId);
    }
}


public class GC_WanMoDaoBossRefresh_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_WanMoDaoBossRefresh);
        if (message == null)
            return;

        // Unlike the other world-boss handlers, no event fires here. Each time list is replaced
        // only when the message carries at least one entry, so an empty list keeps the old values.
        // Boss times are cast to int one by one, while totem times are copied as-is with AddRange.
        GameManager.gameManager.PlayerDataPool.WorldBossData.RefreshWanMoDaoBoss(message.BossDataList);

        if (message.ShenShiBossTime.Count > 0)
        {
            GameManager.gameManager.PlayerDataPool.WorldBossData.ShenShiBossTimeList.Clear();
            for (int i = 0; i < message.ShenShiBossTime.Count; i++)
            {
                GameManager.gameManager.PlayerDataPool.WorldBossData.ShenShiBossTimeList.Add((int)message.ShenShiBossTime[i]);
            }           
        }
        if (message.ShenShiTuTengTime.Count > 0)
        {
            GameManager.gameManager.PlayerDataPool.WorldBossData.ShenShiTuTengTimeList.Clear();
            GameManager.gameManager.PlayerDataPool.WorldBossData.ShenShiTuTengTimeList.AddRange(message.ShenShiTuTengTime);
        }
    }
}


public class CG_RefreshTuTengTimeHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.CG_RefreshTuTengTime);
        if (message == null)
            return;
        // Refresh and life times are stored before WorldBOSS_TuTengTime fires, so listeners read
        // the new values.
        GameManager.gameManager.PlayerDataPool.WorldBossData.SetTuTengTime(message.RefreshTime, message.LifeTime);
        CEventManager.Instance.FireEvent(EEventType.WorldBOSS_TuTengTime);
    }
}
public class CG_RefreshShenShiTuTengTimeHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.CG_RefreshShenShiTuTengTime);
        if (message == null)
            return;

        // Only the single entry at Index is set, and no event fires, so displays pick it up on
        // their next read.
        GameManager.gameManager.PlayerDataPool.WorldBossData.SetShenShiTuTengTimeById(message.Index, message.Time);
    }
}



public class GC_RefreshShenShiBossHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        var message = (msg as GC_SearchFriend_Ret.GC_RefreshShenShiBoss);
        if (message == null)
            return;
        // Type and RoleBaseId are passed through unchanged, and no event fires.
        GameManager.gameManager.PlayerDataPool.WorldBossData.SetShenShiBossTime(message.Type, message.RoleBaseId);
    }
}
