/*
 * Forwards the guild inheritor reply as one event carrying the result code and the inheritor's
 * name; no state is stored here.
 */
using Lidgren.Network;
using Shark;

public class GC_GetGuildInheritor_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_GetGuildInheritor_Ret gC_GetGuildInheritor_Ret = msg as GC_DispatchEventList.GC_GetGuildInheritor_Ret;
		if (gC_GetGuildInheritor_Ret != null)
		{
			CEventManager.Instance.FireEvent<int, string>(EEventType.ON_GC_GetGuildInheritor_Ret, gC_GetGuildInheritor_Ret.Result, gC_GetGuildInheritor_Ret.InheritorName);
		}
	}
}
