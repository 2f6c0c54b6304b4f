/*
 * Reacts to the server's gift exchange prompt by firing the guild battle reward event. Only the
 * message's type is checked; its fields are not read.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_ExchangeGift_AskHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeGift_Ask pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeGift_Ask;
        if (null == pGCMsg)
        {
            return;
        }

        CEventManager.Instance.FireEvent(EEventType.GuildBattle_Reward);
    }
}
