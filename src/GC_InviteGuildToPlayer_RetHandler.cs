/*
 * Routes a guild invitation to the function notice system under the guild-list type. If that type
 * is already in the current list, the message updates it; otherwise the message is cached in the
 * event queue.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_InviteGuildToPlayer_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_InviteGuildToPlayer_Ret pGCMsg = msg as GC_DispatchEventList.GC_InviteGuildToPlayer_Ret;

        if (null == pGCMsg)
        {
            return;
        }
	
		if(GameManager.gameManager.FuncEventManager.IsContainsCurList((int)EFunctionNoticeType.EFNT_GuildList))
		{
			// The message is wrapped in an object array in both paths.
			GameManager.gameManager.FuncEventManager.UpdateCurList_Common((int)EFunctionNoticeType.EFNT_GuildList,new object[]{pGCMsg});
		}
		else
		{
			GameManager.gameManager.FuncEventManager.AddCacheEventQueue((int)EFunctionNoticeType.EFNT_GuildList, new object[]{pGCMsg});
		}

    }
}
