/*
 * Forwards the server's guild boss start flag to listeners through an event, without storing it.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GuildBossStart_Handler 
{
    static public void Execute(object msg, NetConnection conn)
    {
		GC_DispatchEventList.GC_GuildBossStart pGCMsg = msg as GC_DispatchEventList.GC_GuildBossStart;
        if(null == pGCMsg)
        {
            return;
        }
		
		CEventManager.Instance.FireEvent<bool>(EEventType.ON_GUILD_BOSS_START, pGCMsg.IsStartGuildBoss);
    }
}
