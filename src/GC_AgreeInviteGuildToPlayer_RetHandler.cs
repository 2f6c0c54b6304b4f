/*
 * Turns the server's reply to a guild invitation into a tip. The reply's Name is formatted into
 * one of two client dictionary strings, chosen by AgreeJoin. The text is then broadcast through
 * the tip-content event.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_AgreeInviteGuildToPlayer_RetHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_AgreeInviteGuildToPlayer_Ret pGCMsg = msg as GC_DispatchEventList.GC_AgreeInviteGuildToPlayer_Ret;
        // Any message of another type is ignored.
        if (null == pGCMsg)
        {
            return;
        }
		//同意邀请
        if (pGCMsg.AgreeJoin)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{3259}", pGCMsg.Name));
        }
        else
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{3261}", pGCMsg.Name));
        }
        

    }
}
