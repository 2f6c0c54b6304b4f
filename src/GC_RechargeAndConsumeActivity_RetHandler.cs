/*
 * Type 0 counts as success and fires RefreshLuckyB, RefreshTaskPointUI and UpdateSHuben. Any
 * nonzero Type, including a negative one, shows dictionary string 11624 instead. No player data is
 * written here.
 */
using Shark;

public class GC_RechargeAndConsumeActivity_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RechargeAndConsumeActivity_Ret gC_RechargeAndConsumeActivity_Ret;
		if ((gC_RechargeAndConsumeActivity_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RechargeAndConsumeActivity_Ret)) != null)
        {
            if (gC_RechargeAndConsumeActivity_Ret.Type == 0)
            {
                CEventManager.Instance.FireEvent(EEventType.RefreshLuckyB);
                CEventManager.Instance.FireEvent(EEventType.RefreshTaskPointUI);
                CEventManager.Instance.FireEvent(EEventType.UpdateSHuben);
            }
            else
            {
                // The tip text comes from the client dictionary key, not from the message.
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{11624}"));
            }
		}
	}
}
