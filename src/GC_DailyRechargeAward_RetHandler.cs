/*
 * Fires DailyRechargeAwardSuccess whenever a reply of this type arrives. The reply's fields are
 * not read, so its arrival alone counts as the success signal.
 */
using Shark;


public class GC_DailyRechargeAward_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DailyRechargeAward_Ret gC_DailyRechargeAward_Ret;
		if ((gC_DailyRechargeAward_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DailyRechargeAward_Ret)) == null)
			return;
		CEventManager.Instance.FireEvent(EEventType.DailyRechargeAwardSuccess);
	}
}
