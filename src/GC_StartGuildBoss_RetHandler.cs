/*
 * Handles the reply to starting a guild boss fight. Each error result shows its own tip and
 * returns. Result 0 shows a tip and then updates the cached boss count, item count and state
 * locally from the boss table.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_StartGuildBoss_RetHandler 
{
    static public void Execute(object msg, NetConnection conn)
    {
		GC_DispatchEventList.GC_StartGuildBoss_Ret pGCMsg = msg as GC_DispatchEventList.GC_StartGuildBoss_Ret;
		if(null == pGCMsg)
		{
			return;
		}
		//工会Boss挑战次数不足
		if(pGCMsg.Result == 59)
		{
			MessageTipManager.ShowTips(57001);
			return;
		}
		//工会Boss资金不足
		if(pGCMsg.Result == 95)
		{
			MessageTipManager.ShowTips(57002);
			return;
		}
		//军团成员已达上限
		if(pGCMsg.Result == 105)
		{
			MessageTipManager.ShowTips(57003);
			return;
		}
		//没有发起工会Boss战的权限
		if (pGCMsg.Result == 63) 
		{
			MessageTipManager.ShowTips (57004);
			return;
		}
		//军团等级无法挑战该等级段的Boss
		if (pGCMsg.Result == 56) 
		{
			MessageTipManager.ShowTips (57005);
			return;
		}
		//挑战工会Boss战
		if(pGCMsg.Result == 0)
		{
			MessageTipManager.ShowTips (57006);
			
			// The row id is (ServerLevel - 1) / 10 + 1 with integer division, so levels 1 to 10
			// use row 1 and level 25 uses row 3. If the row is missing, the cached values stay
			// unchanged.
			Tab_GuildBoss Boss = DataInstance<Tab_GuildBoss>.Instance.GetDataById((GameManager.gameManager.PlayerDataPool.ServerLevel - 1) / 10 + 1);
        	if(null != Boss)
        	{
				// The first fight costs FirstExpend and later ones cost OpenExpend, with state 3
				// overriding either to 1. The count is incremented only after the cost has been
				// chosen.
				int needCost = GameManager.gameManager.PlayerDataPool.GuildBossCount == 0 ? Boss.FirstExpend : Boss.OpenExpend;
				if(GameManager.gameManager.PlayerDataPool.GuildBossState == 3)
				{
					needCost = 1;
				}
				GameManager.gameManager.PlayerDataPool.GuildBossCount ++;
				GameManager.gameManager.PlayerDataPool.GuildBossItemCount = GameManager.gameManager.PlayerDataPool.GuildBossItemCount - needCost;
				GameManager.gameManager.PlayerDataPool.GuildBossState = 2;
				CEventManager.Instance.FireEvent(EEventType.UPDATE_GUILD_BOSS_PANEL);
			}
		}
    }
}
