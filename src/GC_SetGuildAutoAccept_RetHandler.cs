/*
 * Stores the guild auto accept flag from the reply without checking the result, then fires the
 * auto accept event with the result code.
 */
using Lidgren.Network;
using Shark;

public class GC_SetGuildAutoAccept_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SetGuildAutoAccept_Ret gC_SetGuildAutoAccept_Ret = msg as GC_DispatchEventList.GC_SetGuildAutoAccept_Ret;
		if (gC_SetGuildAutoAccept_Ret != null)
		{
			GameManager.gameManager.GuildManager.SetGuildAutoAccept(gC_SetGuildAutoAccept_Ret.IsAutoAccept);
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_SetGuildAutoAccept_Ret, gC_SetGuildAutoAccept_Ret.Result);
		}
	}
}
