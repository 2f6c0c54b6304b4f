/*
 * Handles the reply to donating items to the guild boss fund.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_DonateGuildBossItem_RetHandler 
{
    static public void Execute(object msg, NetConnection conn)
    {
		GC_DispatchEventList.GC_DonateGuildBossItem_Ret pGCMsg = msg as GC_DispatchEventList.GC_DonateGuildBossItem_Ret;
		if(null == pGCMsg)
		{
			return;
		}
		
		// A zero GuildMoney shows a tip and returns before anything is stored.
		if(pGCMsg.GuildMoney == 0)
		{
			MessageTipManager.ShowTips(1669075);
			return;
		}
		
		// The cached count is replaced by the server's ItemCount, then listeners are told to
		// refresh.
		GameManager.gameManager.PlayerDataPool.GuildBossItemCount = pGCMsg.ItemCount;
		CEventManager.Instance.FireEvent(EEventType.UPDATE_GUILD_BOSS_FUNDS);
		
		MessageTipManager.ShowTips(1669076);
    }
}
