/*
 * Handles the reply to donating food to the guild dinner. It updates the cached dinner value on
 * the current guild and compares it with the food box limit from the data table. It then raises
 * tip and refresh events.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_DonateGuildFood_RetHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_DonateGuildFood_Ret pGCMsg = msg as GC_DispatchEventList.GC_DonateGuildFood_Ret;
        if (null == pGCMsg)
        {
            return;
        }

        //没有捐献权限
        if (pGCMsg.Result == 66)
        {
			// Result 66 resets the cached dinner value to zero and shows no tip.
			GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.Dinner = 0;	
		}

        //对应工会不存在
        if (pGCMsg.Result == 105)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{10228}"));
        }
		
		if(pGCMsg.Result == 0)
		{
            CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{10202}", pGCMsg.ExContribution));
			GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.Dinner = pGCMsg.Dinner;
			// 3000 is used only when row 4 of the food box table is missing; otherwise that row's
			// Foods value is the limit.
			int maxcount = 3000;
			Tab_GuildFoodBox foodTable = DataInstance<Tab_GuildFoodBox>.Instance.GetDataById(4);
			if(null != foodTable)
			{
				maxcount = foodTable.Foods;
			}
			// This is an exact match, so a Dinner value above the limit shows no full-box tip.
			if(pGCMsg.Dinner == maxcount)
			{
                CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{10222}"));
			}
			// The refresh event fires for every successful donation, whether or not the limit was
			// reached.
			CEventManager.Instance.FireEvent(EEventType.ON_DONATE_GUILD_FOOD);
		}
    }
}
