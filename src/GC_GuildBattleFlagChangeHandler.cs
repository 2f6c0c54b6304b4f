/*
 * Records a flag's new camp by index in the guild manager, then fires the guild battle flag event
 * so listeners can redraw it.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GuildBattleFlagChangeHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleFlagChange pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleFlagChange;
        if (null == pGCMsg)
        {
            return;
        }

        GameManager.gameManager.GuildManager.SetFlagState(pGCMsg.Index, pGCMsg.camp);

        CEventManager.Instance.FireEvent(EEventType.GuildBattle_Flag);

    }
}
