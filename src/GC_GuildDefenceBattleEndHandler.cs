/*
 * Handles the end and the running state of the guild defence battle. The end handler queues the
 * message in the copy-scene end data, ends the battle state and fires close events. The state
 * handler either initialises the battle when the UI must open, or applies each optional field the
 * message specifies.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GuildDefenceBattleEndHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd;
        if (null == pGCMsg)
        {
            return;
        }

        // The end message is queued first, ahead of OnEnd and both events.
        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(pGCMsg);

        GameManager.gameManager.GuildManager.GuildDefenceBattle.OnEnd();

        CEventManager.Instance.FireEvent(EEventType.ON_COPYSCENE_CLOSED);

        CEventManager.Instance.FireEvent<bool>(EEventType.ON_CHECK_OPEN_AUTO_ACTIVITY_PANEL, false);
    }
}


/// <summary>
/// Applies a guild defence state update. When NeedOpenUI is specified and true, the whole message
/// initialises the battle, the tab-state and begin events fire, and the method returns. Otherwise
/// each specified field is set on its own, and one scene-panel refresh fires at the end.
/// </summary>
public class GC_GuildDefenceStateHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceState pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceState;
        if (null == pGCMsg)
        {
            return;
        }
        if (pGCMsg.NeedOpenUISpecified && pGCMsg.NeedOpenUI)
        {
            GameManager.gameManager.GuildManager.GuildDefenceBattle.Init(pGCMsg);
            CEventManager.Instance.FireEvent(EEventType.GuildDefenceBattle_TabState);
            CEventManager.Instance.FireEvent(EEventType.GuildDefenceBattle_OnBegin);

            return;
        }


        // Fields are applied independently, so a message may update any mix of them; unspecified
        // fields keep their old values.
        if (pGCMsg.NextTimeSpecified)
        {
            GameManager.gameManager.GuildManager.GuildDefenceBattle.SetNextTime(pGCMsg.NextTime);
        }

        if (pGCMsg.StateSpecified)
        {
            GameManager.gameManager.GuildManager.GuildDefenceBattle.SetState(pGCMsg.State);
        }

        if (pGCMsg.KillCountSpecified)
        {
            GameManager.gameManager.GuildManager.GuildDefenceBattle.SetKillCount(pGCMsg.KillCount);
        }

        if (pGCMsg.AddExpSpecified)
        {
            GameManager.gameManager.GuildManager.GuildDefenceBattle.SetAddExp(pGCMsg.AddExp);
        }

        if (pGCMsg.SpecialNextTimeSpecified)
        {
            GameManager.gameManager.GuildManager.GuildDefenceBattle.SetSpecialNextTime(pGCMsg.SpecialNextTime);
        }

        // FlagHp is a list with no Specified flag, so an empty list means no change.
        if (pGCMsg.FlagHp.Count > 0)
        {
            GameManager.gameManager.GuildManager.GuildDefenceBattle.SetFlagHp(pGCMsg.FlagHp);
        }

        if (pGCMsg.IsCheckBeginSpecified)
        {
            GameManager.gameManager.GuildManager.GuildDefenceBattle.SetCheckBegin(pGCMsg.IsCheckBegin);
        }

        
        // This refresh fires even when no field was specified.
        CEventManager.Instance.FireEvent(EEventType.GuildDefenceBattle_UpdateScenePanel);
    }
}
