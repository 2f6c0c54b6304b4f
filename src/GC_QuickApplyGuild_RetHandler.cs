/*
 * Forwards a quick guild apply reply as one event carrying the result, the list of guild ids and
 * the guild name, in that order.
 */
using Lidgren.Network;
using Shark;

public class GC_QuickApplyGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_QuickApplyGuild_Ret gC_QuickApplyGuild_Ret = msg as GC_DispatchEventList.GC_QuickApplyGuild_Ret;
		if (gC_QuickApplyGuild_Ret != null)
		{
			CEventManager.Instance.FireEvent<int, System.Collections.Generic.List<long>, string>(EEventType.ON_GC_QuickApplyGuild_Ret, gC_QuickApplyGuild_Ret.Result, gC_QuickApplyGuild_Ret.GuildId, gC_QuickApplyGuild_Ret.GuildName);
		}
	}
}
