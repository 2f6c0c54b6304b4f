/*
 * Copies guild boss state from the server reply into the player data pool, then opens the guild
 * boss panel.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GetGuildBossData_RetHandler 
{
    static public void Execute(object msg, NetConnection conn)
    {
		GC_DispatchEventList.GC_GetGuildBossData_Ret pGCMsg = msg as GC_DispatchEventList.GC_GetGuildBossData_Ret;
		if(null == pGCMsg)
		{
			return;
		}
		
		// All five fields are written before ShowUI is called, so the new values are in place
		// before the panel is requested.
		GameManager.gameManager.PlayerDataPool.GuildBossCount = pGCMsg.GuildBossCount;
		GameManager.gameManager.PlayerDataPool.GuildBossId = pGCMsg.GuildBossId;
		GameManager.gameManager.PlayerDataPool.GuildBossItemCount = pGCMsg.GuildBossItem;
		GameManager.gameManager.PlayerDataPool.GuildBossState = pGCMsg.GuildBossState;
		GameManager.gameManager.PlayerDataPool.GuildBossLevel = pGCMsg.GuildBossLevel;

		UIManager.ShowUI ( UIInfo.GuildBossPanel );
    }
}
