/*
 * Forwards the result code of a guild description change as an event; nothing is stored locally.
 */
using Lidgren.Network;
using Shark;

public class GC_SetGuildDesc_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SetGuildDesc_Ret gC_SetGuildDesc_Ret = msg as GC_DispatchEventList.GC_SetGuildDesc_Ret;
		if (gC_SetGuildDesc_Ret != null)
		{
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_SetGuildDesc_Ret, gC_SetGuildDesc_Ret.Result);
		}
	}
}
