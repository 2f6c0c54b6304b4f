/*
 * Client-side handlers for server messages about story scripts, missions, puzzle rounds, rankings
 * and a boss event. Each class has a static Execute(object msg, NetConnection conn) that casts msg
 * to one message type with `as` and returns quietly when the cast gives null. It then passes the
 * payload to shared singletons: the managers and PlayerDataPool under GameManager.gameManager,
 * ObjManager, or CEventManager events that UI listeners receive. No handler keeps state of its own
 * or uses conn, so any ordering between them comes only from the order in which messages arrive.
 * Many message types are nested under GC_DispatchEventList or
 * GC_DispatchEventList.GC_SearchFriend_Ret, and each cast target must match that nesting exactly.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;
using Games.LogicObj;
using Games.Events;

namespace Shark
{
    /// <summary>
    /// Starts a story script only when the main player stands near the NPC that the message names.
    /// </summary>
    public class GCDispatchEventListHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList ret = msg as GC_DispatchEventList;

            if (null == ret)
                return;

            // Looks up the NPC by its server id. The `as` cast also gives null when the id belongs
            // to a character that is not an Obj_NPC, and the check below stops both cases.
            Obj_NPC obj = ObjManager.GetInstance().FindObjCharacterInScene(
                ret.npcId) as Obj_NPC;

            // `!obj` relies on the type's implicit bool conversion rather than a plain null
            // comparison.
            if (!obj)
                return;

            // The comparison is strict, so a 2D distance of exactly 3.0 is not close enough and
            // the script is dropped without any retry.
            if (MyUtility.GetDistance2D(obj.Position, ObjManager.GetInstance().MainPlayer.Position) < 3.0f)
            {
                // The item list and the isMain flag travel as two typed event arguments in this
                // order, and listeners receive them as given.
                CEventManager.Instance.FireEvent<List<GC_DispatchEventList.Struct_ScriptEventItem>, bool>(EEventType.STORY_SCRIPT_START, ret.itemList, ret.isMain);
            }
        }
    }

    /// <summary>
    /// Hands the whole mission data payload to MissionManager in a single call.
    /// </summary>
    public class GCSyncMissionList
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Sync_MissionList ret = msg as GC_DispatchEventList.GC_Sync_MissionList;

            if (ret == null)
                return;

            GameManager.gameManager.MissionManager.SyncMissionDict(ret.missionData);
        }
    }

    /// <summary>
    /// Adds the one mission unit carried by the message.
    /// </summary>
    public class GCAddMission
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_AddMission ret = msg as GC_DispatchEventList.GC_AddMission;

            if (ret == null)
                return;

            GameManager.gameManager.MissionManager.AddMission(ret.missionUnit);
        }
    }

    /// <summary>
    /// Removes a mission by id. Any missing-id handling is left to MissionManager.
    /// </summary>
    public class GCDelMission
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_DelMission ret = msg as GC_DispatchEventList.GC_DelMission;

            if (ret == null)
                return;

            GameManager.gameManager.MissionManager.DelMission(ret.missionId);
        }
    }

    /// <summary>
    /// Forwards the mission id and its new state without checking them.
    /// </summary>
    public class GCSetMissionState
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SetMissionState ret = msg as GC_DispatchEventList.GC_SetMissionState;

            if (ret == null)
                return;

            GameManager.gameManager.MissionManager.SetMissionState(ret.MissionId, ret.State);
        }
    }

    /// <summary>
    /// Passes the mission id, the parameter slot index and its value through unchanged.
    /// </summary>
    public class GCSetMissionParam
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SetMissionParam ret = msg as GC_DispatchEventList.GC_SetMissionParam;

            if (ret == null)
                return;

            GameManager.gameManager.MissionManager.SetMissionParam(ret.MissionId, ret.ParamIndex, ret.ParamValue);
        }
    }

    /// <summary>
    /// Forwards both the committed flag and the showDialogue flag, so MissionManager decides
    /// whether a dialogue appears.
    /// </summary>
    public class GCSyncMissionCommitFlag
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Sync_MissionCommitFlag ret = msg as GC_DispatchEventList.GC_Sync_MissionCommitFlag;

            if (ret == null)
                return;

            GameManager.gameManager.MissionManager.SetMissionCommitFlag(ret.MissionId, ret.commited, ret.showDialogue);
        }
    }

    /// <summary>
    /// Writes one mission data slot picked by a numeric index and then always fires a task update.
    /// </summary>
    public class GCSyncMissionMD
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Sync_MD ret = msg as GC_DispatchEventList.GC_Sync_MD;

            if (ret == null)
                return;

            // The raw index is cast straight to EMissionDataId. An index with no named member
            // still goes through as a plain numeric enum value.
            GameManager.gameManager.MissionManager.Missions.SetMissionDataById((EMissionDataId)ret.m_nIdx, ret.m_nData);
            CEventManager.Instance.FireEvent(EEventType.eGameEvent_Task_Update);
            // Only indexes 1024 and 1025 lead to the equipment red point check. Even then the
            // check runs only when bit 173 of PlayerDataPool.FunctionOpen is set.
            if (ret.m_nIdx == 1024 || ret.m_nIdx == 1025)
            {
                if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 173))
                {
                    GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
                }
            }
        }
    }

    /// <summary>
    /// Flag counterpart of GCSyncMissionMD. It casts the index to EMissionFlagId and fires no event
    /// afterwards.
    /// </summary>
    public class GCSyncMissionMF
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Sync_MF ret = msg as GC_DispatchEventList.GC_Sync_MF;

            if (ret == null)
                return;

            GameManager.gameManager.MissionManager.Missions.SetMissionFlagById((EMissionFlagId)ret.m_nIdx, ret.m_bFlag);
        }
    }

    public class GCMissionRoundResponseHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_MissionRoundResponse ret = msg as GC_DispatchEventList.GC_MissionRoundResponse;
            if (ret == null)
            {
                return;
            }

            // -1 stands for no round. Any other config id opens the double-reward box.
            if (ret.RoundConfigId != -1)
            {
                MissionRoundManager.Instance.ShowRoundDoubleBox(ret.RoundConfigId);
            }
        }
    }

    public class GC_AbandonMissionHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_AbandonMission ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AbandonMission;
            if (null == ret)
            {
                return;
            }

            // Uses the same -1 "no mission" value. Only a real id is passed to OnMissionAbandon.
            if (ret.MissionId != -1)
            {
                GameManager.gameManager.MissionManager.OnMissionAbandon(ret.MissionId);
            }
        }
    }

    /// <summary>
    /// Builds a treasure map result text and sends it both to the UI and to local chat.
    /// </summary>
    public class GC_TreasureMapRetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasureMapRet ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasureMapRet;
            if (null == ret)
            {
                return;
            }

            // The item name stays empty when ItemId was not sent or the table has no row for it.
            // The format then receives an empty string in that position.
            string strItemName = string.Empty;
            if (ret.ItemIdSpecified)
            {
                Tab_CommonItem commItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(ret.ItemId);
                if (null != commItem)
                {
                    strItemName = commItem.Name;
                }
            }

            // In "#{{{0}}}" the doubled braces are literal, so a Type of 5 gives the key "#{5}".
            // The item name and BindMoney are passed in as the format arguments.
            string strText = StrDictionary.GetClientDictionaryString(string.Format("#{{{0}}}", ret.Type), strItemName, ret.BindMoney);
            CEventManager.Instance.FireEvent<string>(EEventType.UI_FULSHTREASUREMAP, strText);

            // The same text is also written to local chat on the ECT_Church channel, with no
            // sender name.
            GameManager.gameManager.ChatManager.AddLocalChat(EChannalType.ECT_Church, strText, null, null);
        }
    }

    /// <summary>
    /// Moves the puzzle to its next round. If UI 138 is not loaded yet, it opens the UI and fires
    /// PUZZLE_NEXT from the load callback, so a listener exists before the event arrives.
    /// </summary>
    public class GC_ShowPuzzleNextHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowPuzzleNext ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowPuzzleNext;
            if (ret == null)
            {
                return;
            }

            if (UIManager.GetUIByUIInfo(138) == null)
            {
                // The round config id travels as the UI's parameter and comes back as param[0] in
                // OnPuzzleLoad.
                UIManager.ShowUI(138, OnPuzzleLoad, ret.MissionRoundConfigId);
            }
            else
            {
                CEventManager.Instance.FireEvent<int>(EEventType.PUZZLE_NEXT, ret.MissionRoundConfigId);
            }
        }

        /// <summary>
        /// Fires PUZZLE_NEXT whether or not bSuccessed is true. Convert.ToInt32 unboxes the round
        /// id that was passed to ShowUI.
        /// </summary>
        private static void OnPuzzleLoad(bool bSuccessed, object[] param)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.PUZZLE_NEXT, Convert.ToInt32(param[0]));
        }
    }

    public class GC_ShowPuzzleEndHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowPuzzleEnd ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowPuzzleEnd;
            if (ret == null)
            {
                return;
            }

            // Only signals the puzzle end. The UI that listens for it does the remaining work.
            CEventManager.Instance.FireEvent<int>(EEventType.PUZZLE_ENDS, ret.MissionRoundConfigId);
        }
    }

    public class GC_UseFlyShoe_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_UseFlyShoe_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UseFlyShoe_Ret;
            if (null == ret)
            {
                return;
            }

            // Stops movement and auto combat before anything else, so no earlier path search keeps
            // running.
            Games.LogicObj.Obj_MainPlayer player = ObjManager.Instance.MainPlayer;
            if (null != player) //使用流云靴之后，清空当前任务的寻路
            {
                player.RequestStopMove(true);
                player.LeaveAutoCombat();
            }

            // Type 0 means BindId is a mission id. Any other type treats BindId as a minimap
            // target for the fly shoe.
            if (0 == ret.Type)
            {
                MissionUnit missionUnit;
                // Uses the player's own MissionUnit when the dictionary holds one. Otherwise it
                // builds a bare MissionUnit from the id, so the path search still runs for a
                // mission the player does not have yet.
                if (GameManager.gameManager.MissionManager.Missions.MissionDict.ContainsKey(ret.BindId))
                {
                    missionUnit = GameManager.gameManager.MissionManager.Missions.MissionDict[ret.BindId];
                }
                else
                {
                    missionUnit = new MissionUnit(ret.BindId);
                }

                GameManager.gameManager.MissionManager.OnMissionPathSearch(missionUnit, false, false);
            }
            else
            {
                TargetItemData.MiniMapFlyShoe(ret.BindId, false);
            }
        }

    }

    public class GC_Sync_MissionSectionRewardHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_MissionSectionReward ret =
                msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_MissionSectionReward;
            if (null == ret)
            {
                return;
            }

            // The reward is stored before the events fire, so every listener reads the new value.
            GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionReward = ret.MissionSectionReward;

            // Three events fire in a fixed order: data sync, reward UI, then the button flash
            // check.
            CEventManager.Instance.FireEvent(EEventType.SYNC_MissionSectionReward);
            CEventManager.Instance.FireEvent(EEventType.UI_UpdateMissionReward);
            CEventManager.Instance.FireEvent(EEventType.UI_CheckBtnFlash);
        }
    }

    public class GC_Sync_MissionSectionProcHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_MissionSectionProc ret =
                msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_MissionSectionProc;
            if (null == ret)
            {
                return;
            }

            // IsInit and IsMissionComplete go to UpdateMissionProc unchanged, next to the progress
            // payload.
            GameManager.gameManager.PlayerDataPool.MissionSectionData.UpdateMissionProc(
                ret.IsInit, ret.IsMissionComplete, ret.MissionSectionProc);
        }
    }

    public class GC_GetRoundMissionReward_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetRoundMissionReward_Ret ret = msg
                as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetRoundMissionReward_Ret;
            if (null == ret)
            {
                return;
            }

            // The same pair of round config id and reward goes to three separate UI events, one
            // after the other.
            CEventManager.Instance.FireEvent<int, int>(EEventType.UI_MissionPuzzleAward, ret.RoundConfigId, ret.Reward);
            CEventManager.Instance.FireEvent<int, int>(EEventType.UI_TRUE_MissionPuzzleAward_Ms, ret.RoundConfigId, ret.Reward);

            CEventManager.Instance.FireEvent<int, int>(EEventType.UI_MissionPuzzleAward_Round, ret.RoundConfigId, ret.Reward);
        }
    }

    public class GC_WorldServerList_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldServerList_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldServerList_Ret;
            if (null == ret)
            {
                return;
            }

            // Hands the received world server list to OtherWorldData to fill its own list.
            GameManager.gameManager.PlayerDataPool.OtherWorldData.FillWorldServerList(ret.WorldServerList);
        }
    }

    public class GC_GetGongChengBossInfo_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetGongChengBossInfo_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetGongChengBossInfo_Ret;
            if (null == ret)
            {
                return;
            }

            // Sends the whole message object as the event payload and does not unpack it.
            CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetGongChengBossInfo_Ret>(EEventType.UI_GetZhaoHuanGongChengBossInfo_Ret, ret);
        }
    }

    public class GC_RankListHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_RankListRet ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RankListRet;
            if (null == ret)
            {
                return;
            }

            // Rank list, rank id and group go to RankManager together.
            GameManager.gameManager.RankManager.OnGetRankList(ret.Id, ret.Group, ret.RankList);
        }
    }

    public class GC_ZhuQueTeamInfoHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_ZhuQueTeamInfo ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ZhuQueTeamInfo;
            if (null == ret)
            {
                return;
            }

            // The leader's guid and the member list become two typed event arguments.
            CEventManager.Instance.FireEvent<long , List<GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo>>(EEventType.UI_GetZhaoHuanGongChengTeamInfo, ret.LeaderGuid, ret.TeamMemDataList);
        }
    }

    /// <summary>
    /// Updates the boss event data. A field is applied only when its Specified flag is set, so a
    /// message can update part of the data and leave the rest at earlier values.
    /// </summary>
    public class GC_BossGongChengInfoHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengInfo ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengInfo;
            if (null == ret)
            {
                return;
            }

            if (ret.NormalBossCountSpecified)
            {
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.NormalBossNum = ret.NormalBossCount;
            }

            if (ret.SmallBossCountSpecified)
            {
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.SmallBossNum = ret.SmallBossCount;
            }

            if (ret.ImpactCountSpecified)
            {
                // The impact count is stored scaled by 10, for example 3 impacts become a Buff of
                // 30.
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Buff = ret.ImpactCount * 10;
            }

            if (ret.MyDamageSpecified)
            {
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Damage = ret.MyDamage;
            }

            if (ret.MyRankSpecified)
            {
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Rank = ret.MyRank;
            }

            if (ret.BossHpSpecified)
            {
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.BossHP = ret.BossHp;
            }

            // An empty rank list keeps the old list. A list with entries replaces the stored one
            // completely.
            if (ret.RankList.Count != 0)
            {
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.m_list.Clear();
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.m_list.AddRange(ret.RankList);
            }

            if (ret.CountDownTimeSpecified)
            {
                // The long literal keeps the multiplication in 64-bit arithmetic, for example 60
                // becomes 600000 with no int overflow on large counts.
                GameManager.gameManager.PlayerDataPool.CurCopySceneEndTime = ret.CountDownTime * 10000L;
            }

            if (ret.ActivitytStateSpecified)
            {
                // The raw int is cast to GongChengActivityType without a range check.
                GameManager.gameManager.PlayerDataPool.QianFaMoKuData.ActivityType = (GongChengActivityType)ret.ActivitytState;
            }

            // Both refresh events fire on every message, even one that sets no field.
            CEventManager.Instance.FireEvent(EEventType.UI_UPdate_ZhaoHuanGongCHeng);
            CEventManager.Instance.FireEvent(EEventType.UI_UPdate_QianFaGongCHeng);
        }
    }
}
