/*
 * Forwards the result code of the GC_SetGuildWx_Ret reply as the guild WX event; no local state
 * changes.
 */
using Lidgren.Network;
using Shark;

public class GC_SetGuildWX_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SetGuildWx_Ret gC_SetGuildWx_Ret = msg as GC_DispatchEventList.GC_SetGuildWx_Ret;
		if (gC_SetGuildWx_Ret != null)
		{
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_SetGuildWX_Ret, gC_SetGuildWx_Ret.Result);
		}
	}
}
