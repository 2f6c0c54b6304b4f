/*
 * Shows a tip after the server answers a click on a guild dinner link. Result picks the case (65
 * or 105) and Type (1 or 2) picks the string, giving four possible tips. Any other pair shows
 * nothing.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_ClickGuildDinnerUrl_RetHandler
{
	static public void Execute(object msg, NetConnection conn)
	{
        GC_DispatchEventList.GC_ClickGuildDinnerUrl_Ret pGCMsg = msg as GC_DispatchEventList.GC_ClickGuildDinnerUrl_Ret;
		if (null == pGCMsg)
       {
			return;
		}
		
		if(pGCMsg.Result == 65)
		{
			if(pGCMsg.Type == 1)
			{
                CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{10240}"));
			}
			if(pGCMsg.Type == 2)
			{
                CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{10244}"));
			}			
		}
		
		// Result is a single value, so at most one of the two outer blocks runs for a message.
		if(pGCMsg.Result == 105)
		{
			if(pGCMsg.Type == 1)
			{
                CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{1669077}"));
			}
			if(pGCMsg.Type == 2)
			{
                CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{1669078}"));
			}
		}
    }
}
