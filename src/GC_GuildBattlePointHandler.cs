/*
 * Applies guild battle scene updates from the server. A message carrying MaxPoint is a full
 * snapshot that initialises the scene data and may open the countdown panel. Otherwise the first
 * specified field, in the order IsBegin, RedBaseHp, BlueBaseHp, player counts, points, selects one
 * partial update. Each branch ends by firing events so the scene panel refreshes.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GuildBattlePointHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattlePoint pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattlePoint;
        if (null == pGCMsg)
        {
            return;
        }

        var data = GameManager.gameManager.GuildManager.GuildBattle;
        // Because this is an else-if chain, a partial message applies only one kind of change. For
        // example, a message with both RedBaseHp and BlueBaseHp updates only red.
        if (pGCMsg.MaxPointSpecified)
        {
            // In the snapshot, unspecified points and counts become 0, and IsBegin counts as true
            // only when it is both specified and set.
            data.InitGuildBattleSceneInfo(pGCMsg.RedPointSpecified ? pGCMsg.RedPoint : 0, 
                                        pGCMsg.BluePointSpecified ? pGCMsg.BluePoint : 0, 
                                        pGCMsg.MaxPoint, 
                                        pGCMsg.RedGuild, 
                                        pGCMsg.BlueGuild, 
                                        pGCMsg.RedCountSpecified ? pGCMsg.RedCount : 0, 
                                        pGCMsg.BlueCountSpecified ? pGCMsg.BlueCount : 0, 
                                        pGCMsg.GroupList,
                                        pGCMsg.RedBaseHp,
                                        pGCMsg.BlueBaseHp,
                                        pGCMsg.IsBeginSpecified && pGCMsg.IsBegin,
                                        pGCMsg.EndTime);

            CEventManager.Instance.FireEvent(EEventType.GuildBattle_SceneInfo);
            CEventManager.Instance.FireEvent(EEventType.GuildBattle_TabState);

            // The countdown panel opens only while the battle has not begun, and EndTime is passed
            // as its parameter.
            if(!data.IsGuildBattleBegin)
            {
                UIManager.ShowUI(UIInfo.TowerCountDownEnterPanel, OnShowTowerCountDownEnterPanel, new object[] { pGCMsg.EndTime });
            }
        }
        else if (pGCMsg.IsBeginSpecified)
        {
            data.SetGuildBattleTime(pGCMsg.EndTime, true);
            MessageTipManager.ShowTips(14009);

            CEventManager.Instance.FireEvent(EEventType.GuildBattle_UpdateScenePanel);
            CEventManager.Instance.FireEvent(EEventType.GuildBattle_GraveyardEnableStateChange);
        }                 
        else if (pGCMsg.RedBaseHpSpecified)
        {
            data.SetRedHp(pGCMsg.RedBaseHp);

            CEventManager.Instance.FireEvent(EEventType.GuildBattle_UpdateScenePanel);
        }
        else if (pGCMsg.BlueBaseHpSpecified)
        {
            data.SetBlueHp(pGCMsg.BlueBaseHp);

            CEventManager.Instance.FireEvent(EEventType.GuildBattle_UpdateScenePanel);
        }
        else if (pGCMsg.RedCountSpecified || pGCMsg.BlueCountSpecified)
        {
            // -1 marks a side missing from the message. For example, a message with only RedCount
            // 12 calls SetPlayerCount(12, -1).
            data.SetPlayerCount(pGCMsg.RedCountSpecified ? pGCMsg.RedCount : -1,
                                pGCMsg.BlueCountSpecified ? pGCMsg.BlueCount : -1);

            CEventManager.Instance.FireEvent(EEventType.GuildBattle_UpdateScenePanel);
        }
        else if (pGCMsg.RedPointSpecified || pGCMsg.BluePointSpecified)
        {
            // Points follow the same -1 rule as player counts.
            data.SetPoint(pGCMsg.RedPointSpecified ? pGCMsg.RedPoint : -1,
                          pGCMsg.BluePointSpecified ? pGCMsg.BluePoint : -1);

            CEventManager.Instance.FireEvent(EEventType.GuildBattle_UpdateScenePanel);
        }
    }

    /// <summary>
    /// Runs once the countdown panel is shown, whatever bSucc is. Seconds left are (EndTime -
    /// CurServerTime) / 1000 - 1; for example, an EndTime 65000 after the current server time gives
    /// 64. param[0] is unboxed as a long, so EndTime must arrive boxed as a long. The name comes
    /// from copy-scene limit row 500, or is empty if that row is missing.
    /// </summary>
    static void OnShowTowerCountDownEnterPanel(bool bSucc, object[] param)
    {
        var scenedata = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(500);
        CEventManager.Instance.FireEvent<int,string>(EEventType.SetGameStartTimer, (int)(((long)param[0] - ServerTimeHelper.CurServerTime)/1000 - 1), scenedata == null ? "" : scenedata.Name);
    }
}
