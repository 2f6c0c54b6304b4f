/*
 * Forwards the list of guild ids from a guild search reply as an event, with no result code
 * attached.
 */
using Lidgren.Network;
using Shark;

public class GC_SearchGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchGuild_Ret gC_SearchGuild_Ret = msg as GC_DispatchEventList.GC_SearchGuild_Ret;
		if (gC_SearchGuild_Ret != null)
		{
			CEventManager.Instance.FireEvent<System.Collections.Generic.List<long>>(EEventType.ON_GC_SearchGuild_Ret, gC_SearchGuild_Ret.GuildId);
		}
	}
}
