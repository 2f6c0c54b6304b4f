/*
 * Client handlers for a batch of server messages. Each class has one static Execute(msg, conn)
 * that casts msg to a single type nested in GC_DispatchEventList.GC_SearchFriend_Ret and returns
 * silently when the cast gives null. No handler here reads conn. The handlers copy message fields
 * into shared state on GameManager.gameManager, mainly QuestionManagers and PlayerDataPool. Only
 * after that do they fire CEventManager events, so listeners that read the shared state see the
 * new values. The messages cover the activity quiz, wishes and treasure exchange, offline rewards,
 * copy-scene progress (generic, exp and brawl), equipment XiLian slots, god enginery levels, and
 * the ChaoFanXunBao draw and warehouse.
 */
using System.Collections.Generic;
using System;
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Item;

/// <summary>
/// Mirrors the server's quiz snapshot into QuestionManagers. It also reports how much the score
/// rose since the previous snapshot.
/// </summary>
public class GC_SynActivityQuestionDataHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynActivityQuestionData gc_SynActivityQuestionData = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynActivityQuestionData;
        if (gc_SynActivityQuestionData == null)
        {
            return;
        }
        // Stays 0 unless the score went up, so listeners never get a negative gain. For example, a
        // stored 30 and an incoming 45 give 15, while an incoming 20 gives 0.
        int scoreGain = 0;
        GameManager.gameManager.QuestionManagers.CorrectAnswerNum = gc_SynActivityQuestionData.CorrectAnswerNum;
        GameManager.gameManager.QuestionManagers.GainMoney = gc_SynActivityQuestionData.GainMoney;
        GameManager.gameManager.QuestionManagers.GainExp = gc_SynActivityQuestionData.GainExp;
        GameManager.gameManager.QuestionManagers.LastQuestionChangeTime = gc_SynActivityQuestionData.LastQuestionChangeTime;
        GameManager.gameManager.QuestionManagers.QuestionNum = gc_SynActivityQuestionData.QuestionNum;
        GameManager.gameManager.QuestionManagers.QuestionStage = gc_SynActivityQuestionData.QuestionStage;
        GameManager.gameManager.QuestionManagers.QuestionId = gc_SynActivityQuestionData.QuestionId;
        // This comparison must run before GainScore is overwritten below. Otherwise the stored and
        // incoming scores would be equal and the gain would always be 0.
        if (gc_SynActivityQuestionData.GainScore > GameManager.gameManager.QuestionManagers.GainScore)
        {
            // The stored GainScore is cast to int, so the difference is an int, matching the int
            // event payload.
            scoreGain = (gc_SynActivityQuestionData.GainScore - (int)GameManager.gameManager.QuestionManagers.GainScore);
        }
        GameManager.gameManager.QuestionManagers.GainScore = gc_SynActivityQuestionData.GainScore;
        // Answer counts go through RefreshAnswerNum instead of a plain assignment like the fields
        // above.
        GameManager.gameManager.QuestionManagers.RefreshAnswerNum(gc_SynActivityQuestionData.AnswerNum);
        GameManager.gameManager.QuestionManagers.LastBackwordTime = gc_SynActivityQuestionData.LastBackwordTime;
        // Fired after every field is stored, so a listener reading QuestionManagers sees the whole
        // snapshot. The payload is the score increase computed above.
        CEventManager.Instance.FireEvent<int>(EEventType.EVENT_UPDATE_ACTIVITY_QUESTION, scoreGain);
        Debug.Log("UpdateQuestion! :" + gc_SynActivityQuestionData.GainScore);
    }

}


/// <summary>
/// Opens whichever UI id the server names in the message, with no callback and no parameters.
/// </summary>
public class GC_ShowQuestionUIHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowQuestionUI gc_ShowQuestionUI = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowQuestionUI;
        if (gc_ShowQuestionUI == null)
        {
            return;
        }
        UIManager.ShowUI(gc_ShowQuestionUI.UIID, null, new object[0]);
    }
}


/// <summary>
/// Only a successful answer fires EVENT_ANSWER_QUESTION with the chosen AnswerId. A failed answer
/// produces no event and no tip.
/// </summary>
public class GC_AnswerQuestion_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_AnswerQuestion_Ret gc_AnswerQuestion_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AnswerQuestion_Ret;
        if (gc_AnswerQuestion_Ret == null)
        {
            return;
        }
        if (gc_AnswerQuestion_Ret.IsSuc)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.EVENT_ANSWER_QUESTION, gc_AnswerQuestion_Ret.AnswerId);
        }
    }
}


/// <summary>
/// Overwrites the quiz totals with the final values from the server. It then passes RankPer to
/// listeners as a float.
/// </summary>
public class GC_ActivityQuestionEndHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActivityQuestionEnd gc_ActivityQuestionEnd = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActivityQuestionEnd;
        if (gc_ActivityQuestionEnd == null)
        {
            return;
        }
        GameManager.gameManager.QuestionManagers.GainScore = gc_ActivityQuestionEnd.GainScore;
        GameManager.gameManager.QuestionManagers.GainMoney = gc_ActivityQuestionEnd.GainMoney;
        GameManager.gameManager.QuestionManagers.GainExp = gc_ActivityQuestionEnd.GainExp;
        CEventManager.Instance.FireEvent<float>(EEventType.EVENT_QUESTION_END, gc_ActivityQuestionEnd.RankPer);
    }
}

/// <summary>
/// Builds a tip announcing another user's answer to the current question. The answer text comes
/// from the ActivityQuestionBase table row of that question.
/// </summary>
public class GC_SynAnswerInfoToAlluserHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynAnswerInfoToAlluser gc_SynAnswerInfoToAlluser = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynAnswerInfoToAlluser;
        if (gc_SynAnswerInfoToAlluser == null)
        {
            return;
        }
        // QuestionId is written by the quiz sync handler above. A value of -1 stops here, before
        // any table lookup.
        int questionId = GameManager.gameManager.QuestionManagers.QuestionId;
        if (questionId == -1)
        {
            return;
        }
        Tab_ActivityQuestionBase dataById = DataInstance<Tab_ActivityQuestionBase>.Instance.GetDataById(questionId);
        // A missing table row for the id fires no tip at all.
        if (dataById != null)
        {
            // AnswerId counts from 1, so AnswerId 1 picks AnswerList[0]; it must lie between 1 and
            // the list length. The list entry is wrapped in "#{...}" to form a dictionary key, and
            // that key is resolved to text.
            string answerText = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + dataById.AnswerList[gc_SynAnswerInfoToAlluser.AnswerId - 1] + "}", new object[0]);
            // The answering user's name and the resolved answer text fill the template's arguments
            // in that order.
            string tipText = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{90007}", new object[]
            {
            gc_SynAnswerInfoToAlluser.AnswerUser,
            answerText
            });
            CEventManager.Instance.FireEvent<string>(EEventType.EVENT_ANSWER_QUESTION_TIPS, tipText);
        }
    }
}

/// <summary>
/// Records the next free wish times and asks listeners to refresh the wish count.
/// </summary>
public class GC_wish_retHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_wish_ret gC_wish_ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_wish_ret;
        if (gC_wish_ret == null)
        {
            return;
        }
        PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
        // The plain wish tick is overwritten on every message.
        playerDataPool.NextFreeWishTick = gC_wish_ret.NextWishTick;
        // The second tick is written only when the server marks it present. An absent optional
        // field therefore keeps the previous value instead of being reset to a default.
        if (gC_wish_ret.NextxhWishTickSpecified)
        {
            playerDataPool.NextFreeXHWishTick = gC_wish_ret.NextxhWishTick;
        }
        CEventManager.Instance.FireEvent(EEventType.EVENT_UPDATE_WASWHED_NUM);
    }

}

/// <summary>
/// None of the message's contents are read. Its arrival alone triggers a refresh of the exchanged
/// item list.
/// </summary>
public class GC_ExchangeTreasure_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeTreasure_Ret gC_ExchangeTreasure_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeTreasure_Ret;
        if (gC_ExchangeTreasure_Ret == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.EVENT_UPDATE_WASHED_ITEM_LIST);
    }

}

/// <summary>
/// Stores the offline reward, then opens UI 234 to show it.
/// </summary>
public class GC_OfflineRewardHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OfflineReward gC_OfflineReward = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OfflineReward;
        if (gC_OfflineReward == null)
        {
            return;
        }
        // The reward is stored before the UI opens, so it is already in place when the event below
        // is handled.
        GameManager.Instance.PlayerDataPool.OffLineReward = gC_OfflineReward.RewardInfo;
        UIManager.ShowUI(234, delegate (bool bSync, object[] vParams)
        {
            // This event is fired from the ShowUI callback rather than directly after the call.
            CEventManager.Instance.FireEvent(EEventType.EVENT_OFF_LINE_REWARD);
        }, new object[0]);
    }

}

/// <summary>
/// Applies a copy-scene sync that can be a time-only update, an enter or refresh with new
/// parameters, or a leave. The optional flags are checked in a fixed order, and the first matching
/// case decides how far the method runs.
/// </summary>
public class GC_SynCsData_AskHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynCsData_Ask gC_SynCsData_Ask = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynCsData_Ask;
        if (gC_SynCsData_Ask == null)
        {
            return;
        }
        // Every optional bool is tested together with its Specified flag. An absent field reads as
        // its default, and that default must not count as a real value.
        if (gC_SynCsData_Ask.IsOpenCountDownSpecified && gC_SynCsData_Ask.IsOpenCountDown)
        {
            CEventManager.Instance.FireEvent(EEventType.EVENT_DELETE_COPY_SCENE);
        }
        // The stage is stored before the branches below, so the table lookup at the end uses the
        // new stage.
        if (gC_SynCsData_Ask.CopySceneStageSpecified)
        {
            GameManager.gameManager.PlayerDataPool.CopySceneStage = gC_SynCsData_Ask.CopySceneStage;
        }
        // A time-only sync updates the end time, clears the money-scene flag, reports the activity
        // state and returns. It leaves CopySceneParam untouched.
        if (gC_SynCsData_Ask.IsOnlySynTimeSpecified && gC_SynCsData_Ask.IsOnlySynTime)
        {
            PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
            playerDataPool.CurCopySceneEndTime = gC_SynCsData_Ask.CsEndTime;
            playerDataPool.IsInMoneyCopyScene = false;
            CEventManager.Instance.FireEvent<bool>(EEventType.EVENT_DYNAMIC_COPYSCENE_ACTIVITY_STATE, !gC_SynCsData_Ask.IsLeaveCs);
            return;
        }
        // When the leave flag is missing, the message is treated as an enter or refresh. It
        // returns after the refresh event and skips the activity-state and stage-table steps
        // below.
        if (!gC_SynCsData_Ask.IsLeaveCsSpecified)
        {
            PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
            // Clear followed by AddRange replaces the parameter list instead of appending to it.
            playerDataPool.CopySceneParam.Clear();
            playerDataPool.CopySceneParam.AddRange(gC_SynCsData_Ask.CopySceneParam);
            playerDataPool.IsInMoneyCopyScene = true;
            CEventManager.Instance.FireEvent(EEventType.EVENT_REFRESH_DYNAMIC_COPYSCENE_DATA);
            return;
        }
        // An explicit stay (IsLeaveCs false) applies the same parameter refresh as the unspecified
        // case. Unlike that case, it continues to the state events below.
        if (!gC_SynCsData_Ask.IsLeaveCs)
        {
            PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
            playerDataPool.CopySceneParam.Clear();
            playerDataPool.CopySceneParam.AddRange(gC_SynCsData_Ask.CopySceneParam);
            playerDataPool.IsInMoneyCopyScene = true;
            CEventManager.Instance.FireEvent(EEventType.EVENT_REFRESH_DYNAMIC_COPYSCENE_DATA);
        }
        else
        {
            // Leaving resets the end time to 0, clears the money-scene flag and empties the
            // parameters, so no stale scene data stays in PlayerDataPool.
            PlayerData playerDataPool = GameManager.gameManager.PlayerDataPool;
            playerDataPool.CurCopySceneEndTime = 0L;
            playerDataPool.IsInMoneyCopyScene = false;
            playerDataPool.CopySceneParam.Clear();
        }
        CEventManager.Instance.FireEvent<bool>(EEventType.EVENT_DYNAMIC_COPYSCENE_ACTIVITY_STATE, !gC_SynCsData_Ask.IsLeaveCs);
        // The stage table key is CopySceneId * 100 + CopySceneStage; for example, scene 7 at stage
        // 3 looks up row 703. The show or hide event fires only when such a row exists. Either
        // way, the activity state is reported as the inverse of IsLeaveCs.
        if (DataInstance<Tab_CopySceneStageDic>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId * 100 + GameManager.gameManager.PlayerDataPool.CopySceneStage) != null)
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.EVENT_DYNAMIC_COPY_SCENE_SHOW, !gC_SynCsData_Ask.IsLeaveCs);
            CEventManager.Instance.FireEvent<bool>(EEventType.EVENT_DYNAMIC_COPYSCENE_ACTIVITY_STATE, !gC_SynCsData_Ask.IsLeaveCs);
            return;
        }
        CEventManager.Instance.FireEvent<bool>(EEventType.EVENT_DYNAMIC_COPYSCENE_ACTIVITY_STATE, !gC_SynCsData_Ask.IsLeaveCs);
    }
}

/// <summary>
/// After a shop exchange in the copy scene, refreshes the shop and rechecks equipment-exchange red
/// points. It reads no message fields.
/// </summary>
public class GC_CSShopExchange_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CSShopExchange_Ret gC_CSShopExchange_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CSShopExchange_Ret;
        if (gC_CSShopExchange_Ret == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.EVENT_DYNAMIC_COPYSCENE_SHOP_REFRESH);
        GameManager.gameManager.UpAndRedPointManager.CheckEquipExchange();
    }
}

/// <summary>
/// Handles the reply to opening an equipment XiLian slot.
/// </summary>
public class GC_OpenEquipXiLianHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenEquipXiLian_Ret gC_OpenEquipXiLian_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenEquipXiLian_Ret;
        if (gC_OpenEquipXiLian_Ret == null)
        {
            return;
        }
        // RetType 0 means the slot opened. RetType 1 shows a dictionary tip, and any other RetType
        // does nothing.
        if (gC_OpenEquipXiLian_Ret.RetType == 0)
        {
            // The entry at index OpenPoint in EquipXiLianAttrAndValue is set to 0. The lock and
            // button refresh events then receive the same OpenPoint.
            GameManager.Instance.PlayerDataPool.EquipXiLianAttrAndValue[gC_OpenEquipXiLian_Ret.OpenPoint] = 0;
            CEventManager.Instance.FireEvent<int>(EEventType.EVENT_EQUIP_XILIAN_LOCK_REFRESH, gC_OpenEquipXiLian_Ret.OpenPoint);
            CEventManager.Instance.FireEvent<int>(EEventType.EVENT_EQUIP_XILIAN_BTN_REFRESH, gC_OpenEquipXiLian_Ret.OpenPoint);
            CEventManager.Instance.FireEvent(EEventType.EVENT_EQUIP_HIDE_RED_POINT);
            CEventManager.Instance.FireEvent(EEventType.EVENT_EQUIP_XILIAN_RESULT_ATTR_REFRESH);
            GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
            return;
        }
        if (gC_OpenEquipXiLian_Ret.RetType == 1)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{9112}", new object[0]));
        }
    }
}

/// <summary>
/// Handles the result of rerolling XiLian attributes. RetType 0 writes the new values and refreshes
/// the UI and red points, 2 shows a tip, 3 opens UI 281, and any other RetType is ignored.
/// </summary>
public class GC_XiLianAttrHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianAttr_Ret gC_XiLianAttr_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianAttr_Ret;
        if (gC_XiLianAttr_Ret == null)
        {
            return;
        }
        if (gC_XiLianAttr_Ret.RetType == 0)
        {
            // IndexList and AttrAndValueList are parallel, so AttrAndValueList must be at least as
            // long as IndexList. Each value lands at Index * 11 + Component; for example, index 2
            // of component 4 goes to entry 26.
            for (int i = 0; i < gC_XiLianAttr_Ret.IndexList.Count; i++)
            {
                GameManager.Instance.PlayerDataPool.EquipXiLianAttrAndValue[gC_XiLianAttr_Ret.IndexList[i] * 11 + gC_XiLianAttr_Ret.Component] = gC_XiLianAttr_Ret.AttrAndValueList[i];
            }
            // Only the rerolled component's item view is refreshed here. The result views follow
            // with the next two events.
            CEventManager.Instance.FireEvent<int, int>(EEventType.EVENT_EQUIP_XILIAN_ITEM_REFRESH, gC_XiLianAttr_Ret.Component, -1);
            CEventManager.Instance.FireEvent(EEventType.EVENT_EQUIP_XILIAN_RESULT_REFRESH);
            CEventManager.Instance.FireEvent(EEventType.EVENT_EQUIP_XILIAN_RESULT_ATTR_REFRESH);
            GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
            CEventManager.Instance.FireEvent(EEventType.EVENT_EQUIP_HIDE_RED_POINT);
            return;
        }
        if (gC_XiLianAttr_Ret.RetType == 2)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{9110}", new object[0]));
            return;
        }
        if (gC_XiLianAttr_Ret.RetType == 3)
        {
            UIManager.ShowUI(281, null, new object[0]);
        }
    }
}

/// <summary>
/// Handles the reply to unlocking one XiLian attribute line.
/// </summary>
public class GC_OpenXiLianAttrHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenXiLianAttr_Ret gC_OpenXiLianAttr_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenXiLianAttr_Ret;
        if (gC_OpenXiLianAttr_Ret == null)
        {
            return;
        }
        if (gC_OpenXiLianAttr_Ret.RetType == 0)
        {
            // Uses the same flat layout as the reroll handler, Component + Index * 11, and sets
            // the unlocked entry to 0.
            GameManager.Instance.PlayerDataPool.EquipXiLianAttrAndValue[gC_OpenXiLianAttr_Ret.Component + gC_OpenXiLianAttr_Ret.Index * 11] = 0;
            // Only the button of the affected component is refreshed, unlike the fuller set of
            // refreshes after a reroll.
            CEventManager.Instance.FireEvent<int>(EEventType.EVENT_EQUIP_XILIAN_BTN_REFRESH, gC_OpenXiLianAttr_Ret.Component);
            return;
        }
        // RetType 3 opens UI 281, the same as in the reroll handler. Other non-zero results,
        // including 1 and 2, show nothing here.
        if (gC_OpenXiLianAttr_Ret.RetType == 3)
        {
            UIManager.ShowUI(281, null, new object[0]);
        }
    }
}

/// <summary>
/// Applies a god enginery level-up result.
/// </summary>
public class GC_LevelUpGodEngineryHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelUpGodEnginery_Ret gC_LevelUpGodEnginery_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelUpGodEnginery_Ret;
        if (gC_LevelUpGodEnginery_Ret == null)
        {
            return;
        }
        if (gC_LevelUpGodEnginery_Ret.Ret == 0)
        {
            // Index selects the same slot in both the GodEngineryLvl and GodEngineryExp
            // collections. Level and exp are stored together so they stay consistent.
            GameManager.gameManager.PlayerDataPool.GodEngineryLvl[gC_LevelUpGodEnginery_Ret.Index] = gC_LevelUpGodEnginery_Ret.Lvl;
            GameManager.gameManager.PlayerDataPool.GodEngineryExp[gC_LevelUpGodEnginery_Ret.Index] = gC_LevelUpGodEnginery_Ret.Exp;
            CEventManager.Instance.FireEvent(EEventType.EVENT_GET_UPINFO_SUC_REFRESH);
            // The level-up event carries the slot index and true.
            CEventManager.Instance.FireEvent<int, bool>(EEventType.EVENT_GOD_ENGINERY_LEVEL_UP_SUC, gC_LevelUpGodEnginery_Ret.Index, true);
            CEventManager.Instance.FireEvent(EEventType.EVENT_GOD_ENGINERY_HIDE_GET);
            GameManager.gameManager.UpAndRedPointManager.CheckShenBing();
            CEventManager.Instance.FireEvent(EEventType.EVENT_ATTR_DATA_CHANGE);
        }
        else if (gC_LevelUpGodEnginery_Ret.Ret == 1)
        {
            // Result 1 shows a dictionary tip. Other non-zero results show nothing.
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{2108}", new object[0]));
        }
        // Runs for every result, including failures, so red points are rechecked even when nothing
        // changed.
        GameManager.gameManager.UpAndRedPointManager.CheckShenBing();
    }
}

/// <summary>
/// Copies the exp copy-scene progress into PlayerDataPool.ExpCSData and asks the scene UI to
/// refresh.
/// </summary>
public class GC_SyncExpCSDataHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncExpCSData gC_SyncExpCSData = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncExpCSData;
        if (gC_SyncExpCSData == null)
        {
            return;
        }
        // These fields are overwritten on every sync, whether or not their values changed.
        GameManager.gameManager.PlayerDataPool.ExpCSData.Stage = gC_SyncExpCSData.Stage;
        GameManager.gameManager.PlayerDataPool.ExpCSData.MonsterKillNum = gC_SyncExpCSData.MonsterKillNum;
        GameManager.gameManager.PlayerDataPool.ExpCSData.Exp = gC_SyncExpCSData.Exp;
        GameManager.gameManager.PlayerDataPool.ExpCSData.Buff = gC_SyncExpCSData.Buff;
        GameManager.gameManager.PlayerDataPool.ExpCSData.ExpPotion = gC_SyncExpCSData.ExpPotion;
        GameManager.gameManager.PlayerDataPool.ExpCSData.ExpTeam = gC_SyncExpCSData.ExpTeam;
        GameManager.gameManager.PlayerDataPool.ExpCSData.StageTime = gC_SyncExpCSData.StageTime;
        GameManager.gameManager.PlayerDataPool.ExpCSData.ExpLost = gC_SyncExpCSData.ExpLost;
        // The stored record rises to the current exp when a sync passes it.
        GameManager.gameManager.PlayerDataPool.MaxExpCS = Math.Max(GameManager.gameManager.PlayerDataPool.MaxExpCS, gC_SyncExpCSData.Exp);
        // The three stage strings are optional. Each is written only when present, so a sync
        // without them keeps the earlier text.
        if (gC_SyncExpCSData.StageOneStrSpecified)
        {
            GameManager.gameManager.PlayerDataPool.ExpCSData.Stage1Str = gC_SyncExpCSData.StageOneStr;
        }
        if (gC_SyncExpCSData.StagetwoTopSpecified)
        {
            GameManager.gameManager.PlayerDataPool.ExpCSData.Stage2TopStr = gC_SyncExpCSData.StagetwoTop;
        }
        if (gC_SyncExpCSData.StagetwoBottomSpecified)
        {
            GameManager.gameManager.PlayerDataPool.ExpCSData.Stage2ButtomStr = gC_SyncExpCSData.StagetwoBottom;
        }
        if (gC_SyncExpCSData.Start)
        {
            Tab_CopySceneLimit copySceneLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(702);
        }
        // Fired after all fields are written, so the refreshed view reads a complete snapshot.
        CEventManager.Instance.FireEvent(EEventType.EVENT_REFRESH_DYNAMIC_COPYSCENE_DATA);
    }
}


/// <summary>
/// The message contents are not read. Its arrival alone signals that the rank view opened.
/// </summary>
public class GC_TianDaoShengYuanInit_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanInit gC_TianDaoShengYuanInit = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanInit;
        if (gC_TianDaoShengYuanInit == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent(EEventType.EVENT_TIANDAOSHENGYUAN_RANK_OPENED);
    }

}


/// <summary>
/// Handles the reply to buying an exp encouragement buff. The buff level is rebuilt from two
/// mission counters, and a tip is shown for each result code.
/// </summary>
public class GC_ExpEncourage_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpEncourage_Ret gC_ExpEncourage_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpEncourage_Ret;
        if (gC_ExpEncourage_Ret == null)
        {
            return;
        }
        if (gC_ExpEncourage_Ret.Result == 0)
        {
            // On success the buff is taken from the two gold-task mission counters rather than
            // from the message. Its value is the sum of those two counts.
            int task4aCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDID_GoldTask4a);
            int task4bCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDID_GoldTask4b);
            int buff = task4aCount + task4bCount;
            // The tip shows the buff times 10; for example, counters of 2 and 1 give a buff of 3
            // and a displayed 30.
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{50024}", new object[]
            {
            buff * 10
            }));
            Debug.Log("buff层数：" + buff);
            GameManager.gameManager.PlayerDataPool.ExpCSData.Buff = buff;
            CEventManager.Instance.FireEvent(EEventType.EVENT_REFRESH_DYNAMIC_COPYSCENE_DATA);
            // This check runs after the buff is stored. Only a buff of exactly 5 fires the top tip
            // with argument 2.
            if (GameManager.gameManager.PlayerDataPool.ExpCSData.Buff == 5)
            {
                CEventManager.Instance.FireEvent<int>(EEventType.EVENT_DYNAMIC_COPYSCENE_TOP_TIPS, 2);
            }		
        }
        else if (gC_ExpEncourage_Ret.Result == 122)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{50027}", new object[0]));
        }
        else if (gC_ExpEncourage_Ret.Result == 63)
        {
            if (gC_ExpEncourage_Ret.Type == 2)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{50026}", new object[0]));
            }
        }
        else if (gC_ExpEncourage_Ret.Result == 88)
        {
            // Result 88 picks a tip by Type. Type 3 instead recomputes the buff from the same two
            // counters and reports it.
            if (gC_ExpEncourage_Ret.Type == 2)
            {
                MessageTipManager.ShowTips(1304, new object[0]);
            }
            if (gC_ExpEncourage_Ret.Type == 1)
            {
                MessageTipManager.ShowTips(3103, new object[0]);
            }
            if (gC_ExpEncourage_Ret.Type == 3)
            {
                int task4aCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDID_GoldTask4a);
                int task4bCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDID_GoldTask4b);
                int buff = task4aCount + task4bCount;
                GameManager.gameManager.PlayerDataPool.ExpCSData.Buff = buff;
                CEventManager.Instance.FireEvent(EEventType.EVENT_REFRESH_DYNAMIC_COPYSCENE_DATA);

                // A zero buff shows a tip with no argument. Any other buff shows a tip with buff *
                // 10; for example, 4 shows 40.
                if (buff == 0)
                {
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{50043}", new object[0]));
                }
                else
                {
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{50042}", new object[]
                    {
                    buff * 10
                    }));
                }
            }
        }
        //剩余结界为10则关闭
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDID_GoldTask4a) + GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDID_GoldTask4b) == 10)
        {
            // This close check runs after every Result, including success and unmatched codes. It
            // re-reads both counters, and a sum of exactly 10 closes UI 241.
            UIManager.CloseUI(241, true, false, null, new object[0]);
        }
    }
}

/// <summary>
/// On success, stores the new ExpPotion value and fires refresh, exp-add and after-buy events.
/// Every non-zero Result shows one shared tip.
/// </summary>
public class GC_ExpPotion_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpPotion_Ret gC_ExpPotion_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpPotion_Ret;
        if (gC_ExpPotion_Ret == null)
        {
            return;
        }
        if (gC_ExpPotion_Ret.Result == 0)
        {
            GameManager.gameManager.PlayerDataPool.ExpCSData.ExpPotion = gC_ExpPotion_Ret.ExpPotion;
            CEventManager.Instance.FireEvent(EEventType.EVENT_REFRESH_DYNAMIC_COPYSCENE_DATA);
            CEventManager.Instance.FireEvent(EEventType.EVENT_DYNAMIC_COPYSCENE_EXP_ADD);
            CEventManager.Instance.FireEvent(EEventType.EVENT_DYNAMIC_COPYSCENE_SHOP_AFTER_BUY);
            return;
        }

        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{7902}", new object[0]));

    }
}

/// <summary>
/// On success, fires the exp-add and after-buy events without storing anything.
/// </summary>
public class GC_ExpShouHu_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpShouHu_Ret gC_ExpShouHu_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpShouHu_Ret;
        if (gC_ExpShouHu_Ret == null)
        {
            return;
        }
        if (gC_ExpShouHu_Ret.Result == 0)
        {
            CEventManager.Instance.FireEvent(EEventType.EVENT_DYNAMIC_COPYSCENE_EXP_ADD);
            CEventManager.Instance.FireEvent(EEventType.EVENT_DYNAMIC_COPYSCENE_SHOP_AFTER_BUY);
            return;
        }
        // Failure tips appear only for Type 0, and only for Results 135 and 18. Any other failure
        // is silent.
        if (gC_ExpShouHu_Ret.Type == 0)
        {
            if (gC_ExpShouHu_Ret.Result == 135)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{7902}", new object[0]));
            }
            if (gC_ExpShouHu_Ret.Result == 18)
            {
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3116}", new object[0]));
            }
        }
    }
}

/// <summary>
/// A Type outside 0, 1 and 2 matches none of the checks below, so it does nothing.
/// </summary>
public class GC_ExpCSUIHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpCSUI gC_ExpCSUI = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpCSUI;
        if (gC_ExpCSUI == null)
        {
            return;
        }
        // Type 0 hands the whole message to the end-of-scene data and raises the record to
        // CurRecord when it passes it. Types 1 and 2 toggle their panels with Op.
        if (gC_ExpCSUI.Type == 1)
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.EVENT_DYNAMIC_COPY_SCENE_SHOW, gC_ExpCSUI.Op);
        }
        if (gC_ExpCSUI.Type == 2)
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.EVENT_ON_SHOW_CARMDOWN_BUBBLETIPS, gC_ExpCSUI.Op);
        }
        if (gC_ExpCSUI.Type == 0)
        {
            GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(gC_ExpCSUI);
            GameManager.gameManager.PlayerDataPool.MaxExpCS = Math.Max(GameManager.gameManager.PlayerDataPool.MaxExpCS, gC_ExpCSUI.CurRecord);
        }
    }
}

/// <summary>
/// Builds a fresh BrawlCSData from the message and replaces the stored one wholesale, instead of
/// updating the existing fields one by one.
/// </summary>
public class GC_SyncBrawlCSDataHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncBrawlCSData gC_SyncBrawlCSData = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncBrawlCSData;
        if (gC_SyncBrawlCSData == null)
        {
            return;
        }
        BrawlCSData brawlCSData = new BrawlCSData();
        brawlCSData.PlayerKillScore = gC_SyncBrawlCSData.PlayerKillScore;
        // The message field is named MosnterKillScore and feeds MonsterKillScore.
        brawlCSData.MonsterKillScore = gC_SyncBrawlCSData.MosnterKillScore;
        brawlCSData.CurStage = gC_SyncBrawlCSData.CurStage;
        brawlCSData.TotalStage = gC_SyncBrawlCSData.TotalStage;
        brawlCSData.CurScore = gC_SyncBrawlCSData.CurScore;
        brawlCSData.TotalScore = gC_SyncBrawlCSData.TotalScore;
        brawlCSData.Exp = gC_SyncBrawlCSData.Exp;
        // Assigned before the refresh event, so listeners read the new snapshot.
        GameManager.gameManager.PlayerDataPool.BrawlCSData = brawlCSData;
        CEventManager.Instance.FireEvent(EEventType.EVENT_REFRESH_DYNAMIC_COPYSCENE_DATA);
    }
}


/// <summary>
/// Forwards the leave countdown only when the server includes it. A message without LeaveTime does
/// nothing.
/// </summary>
public class GC_BrawlCSUIHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BrawlCSUI gC_BrawlCSUI = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BrawlCSUI;
        if (gC_BrawlCSUI == null)
        {
            return;
        }
        if (gC_BrawlCSUI.LeaveTimeSpecified)
        {
            CEventManager.Instance.FireEvent<long>(EEventType.EVENT_WAIT_BRAWL_CARMDOWN, gC_BrawlCSUI.LeaveTime);
        }
    }
}

/// <summary>
/// Replaces the stored TianDaoShengYuan rank list, optionally opens its UI, and always asks rank
/// views to refresh.
/// </summary>
public class GC_TianDaoShengYuanRank_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanRank gC_TianDaoShengYuanRank = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanRank;
        if (gC_TianDaoShengYuanRank == null)
        {
            return;
        }
        // Clear followed by AddRange replaces the list, so entries from an earlier message do not
        // linger.
        GameManager.gameManager.PlayerDataPool.TianDaoShengYuanRank.Clear();
        GameManager.gameManager.PlayerDataPool.TianDaoShengYuanRank.AddRange(gC_TianDaoShengYuanRank.vRank);
        // UI 375 opens only when OpenType is true. Otherwise, only already open views refresh.
        if (gC_TianDaoShengYuanRank.OpenType)
        {
            UIManager.ShowUI(375, null, new object[0]);
        }
        CEventManager.Instance.FireEvent(EEventType.EVENT_TIANDAOSHENGYUAN_RANK_REFRESH);
    }

}


/// <summary>
/// Maps each reward result to a tip id. Only Result 1 also fires the countdown-enough event with
/// true, and results other than 0, 1 and 2 do nothing.
/// </summary>
public class GC_GetBrawlReward_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetBrawlReward_Ret gC_GetBrawlReward_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetBrawlReward_Ret;
        if (gC_GetBrawlReward_Ret == null)
        {
            return;
        }
        if (gC_GetBrawlReward_Ret.Result == 2)
        {
            MessageTipManager.ShowTips(1669067, new object[0]);
            return;
        }
        if (gC_GetBrawlReward_Ret.Result == 0)
        {
            MessageTipManager.ShowTips(1669068, new object[0]);
            return;
        }
        if (gC_GetBrawlReward_Ret.Result == 1)
        {
            MessageTipManager.ShowTips(1669069, new object[0]);
            CEventManager.Instance.FireEvent<bool>(EEventType.EVENT_BRAWL_CARMDOWN_TIMEIS_ENOUGH_GETREWARD, true);
        }
    }
}

/// <summary>
/// Forwards the Type and GuajiSetValue of an auto-play setting to listeners without storing them.
/// </summary>
public class GC_GuaJiSet_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuaJiSet_Ret gC_GuaJiSet_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuaJiSet_Ret;
        if (gC_GuaJiSet_Ret == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent<int, int>(EEventType.EVENT_MATTRT_RESULT_AUTO_SKILL_REFRASH, gC_GuaJiSet_Ret.Type, gC_GuaJiSet_Ret.GuajiSetValue);
    }
}

/// <summary>
/// 活动-天界藏宝殿
/// </summary>
public class GC_OpenChaoFanXunBao_RetHandler
{
    /// <summary>
    /// Passes the item ids, item counts and end time from the message straight to the treasure UI.
    /// Nothing is stored in PlayerDataPool.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenChaoFanXunBao_Ret gC_OpenChaoFanXunBao_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenChaoFanXunBao_Ret;
        if (gC_OpenChaoFanXunBao_Ret == null)
        {
            return;
        }

        CEventManager.Instance.FireEvent<System.Collections.Generic.List<int>, System.Collections.Generic.List<int>, int>(EEventType.EVENT_TEMPLE_CHAOFANXUNBAOUIROOT_SETTREASUREDATA, gC_OpenChaoFanXunBao_Ret.ItemIdList, gC_OpenChaoFanXunBao_Ret.ItemNumList, gC_OpenChaoFanXunBao_Ret.EndTime);
    }
}

/// <summary>
/// 活动-天界藏宝殿
/// </summary>
public class GC_SendChaoFanXunBaoValueHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_SendChaoFanXunBaoValue gC_SendChaoFanXunBaoValue = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SendChaoFanXunBaoValue;
        if (gC_SendChaoFanXunBaoValue == null)
        {
            return;
        }

        // The value is stored before the refresh event, so listeners read the new value.
        GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoValue = gC_SendChaoFanXunBaoValue.ChaoFanXunBaoValue;
        CEventManager.Instance.FireEvent(EEventType.EVENT_TEMPLE_CHAOFANXUNBAO_VALUE_REFRESHVALUE);
    }
}

/// <summary>
/// 活动-天界藏宝殿
/// </summary>
public class GC_ChaoFanXunBao_RetHandler
{
    /// <summary>
    /// Handles a draw result. One item goes to a single-result event; any other count, zero
    /// included, is wrapped into CItem objects for the multi-draw animation.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        List<CItem> items = new List<CItem>();

        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChaoFanXunBao_Ret gC_ChaoFanXunBao_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChaoFanXunBao_Ret;
        if (gC_ChaoFanXunBao_Ret == null)
        {
            return;
        }

        // A single-item draw passes only ItemId[0] and AddTreasureMoney. AddRuneMoney is not
        // forwarded on this path.
        if (gC_ChaoFanXunBao_Ret.ItemId.Count == 1)
        {
            CEventManager.Instance.FireEvent<int, int>(EEventType.EVENT_TEMPLE_RESULT_REFRESH, gC_ChaoFanXunBao_Ret.ItemId[0], gC_ChaoFanXunBao_Ret.AddTreasureMoney);
            return;
        }

        items.Clear();
        // ItemId and ItemCount are parallel lists, so ItemCount must be at least as long as
        // ItemId. Each pair becomes one new CItem.
        for (int i = 0; i < gC_ChaoFanXunBao_Ret.ItemId.Count; i++)
        {
            CItem tempItem = new CItem();
            tempItem.ItemId = gC_ChaoFanXunBao_Ret.ItemId[i];
            tempItem.ItemCount = gC_ChaoFanXunBao_Ret.ItemCount[i];

            items.Add(tempItem);
        }
        //展示10连抽宝物
        CEventManager.Instance.FireEvent<List<CItem>, int, int>(EEventType.EVENT_TEMPLE_RESULT_SHOWANI, items, gC_ChaoFanXunBao_Ret.AddTreasureMoney, gC_ChaoFanXunBao_Ret.AddRuneMoney);
    }
}


/// <summary>
/// Opens the treasure warehouse. It closes UIs 78 and 79, loads the warehouse items, sends the
/// treasure records to listeners, and then shows the warehouse and updates red points.
/// </summary>
public class GC_OpenTreasureWarehouseHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureWarehouse_Ret gC_OpenTreasureWarehouse_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureWarehouse_Ret;
        if (gC_OpenTreasureWarehouse_Ret == null)
        {
            return;
        }
        UIManager.CloseUI(78, true, false, null, new object[0]);
        UIManager.CloseUI(79, true, false, null, new object[0]);
        
        // The warehouse list is initialised before the show event fires, so the view reads the new
        // items.
        GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.InitWarehouseList(gC_OpenTreasureWarehouse_Ret.Item);
        CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureRecord>>(EEventType.EVENT_TEMPLE_TREASURE_RECORD, gC_OpenTreasureWarehouse_Ret.Record);

        CEventManager.Instance.FireEvent(EEventType.EVENT_TEMPLE_WAREHOUSESHOW);
        CEventManager.Instance.FireEvent(EEventType.EVENT_TEMPLE_WAREHOUSE_CHANGEREDPOINT);
        CEventManager.Instance.FireEvent(EEventType.EVENT_HIDE_ZHUA_GUI_UPDAE_RED_POINT);
    }
}
