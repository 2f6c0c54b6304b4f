/*
 * Fires the guild battle new-reward event when the champion reward message arrives; the message's
 * fields are not read.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_RequestChampionRewardHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestChampionReward pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestChampionReward;
        if (null == pGCMsg)
        {
            return;
        }

        CEventManager.Instance.FireEvent(EEventType.GuildBattle_NewReward);
    }
}
