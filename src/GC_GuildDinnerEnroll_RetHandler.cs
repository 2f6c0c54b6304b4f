/*
 * Handles the guild dinner enrollment reply. Result 59 fires the enroll event and result 0 fires
 * the invitation-button event; other results do nothing.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_GuildDinnerEnroll_RetHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_GuildDinnerEnroll_Ret pGCMsg = msg as GC_DispatchEventList.GC_GuildDinnerEnroll_Ret;
		
		if(null == pGCMsg)
		{
			return;
		}
		
		if(pGCMsg.Result == 59)
		{
			//你没有报名参与工会盛宴的权限
			CEventManager.Instance.FireEvent(EEventType.ON_GUILD_DINNER_ENROLL);
		}
		
		if(pGCMsg.Result == 0)
		{
			CEventManager.Instance.FireEvent(EEventType.ON_INVITATION_BUTTON_STATE);
		}
    }
}
