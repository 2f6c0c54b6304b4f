/*
 * After a guild scene entry reply it fires the entry result event, then a separate event that
 * notifies listeners of the guild scene boss id.
 */
using Lidgren.Network;
using Shark;

public class GC_EnterGuildScene_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_EnterGuildScene_Ret gC_EnterGuildScene_Ret = msg as GC_DispatchEventList.GC_EnterGuildScene_Ret;
		if (gC_EnterGuildScene_Ret != null)
		{
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_EnterGuildScene_Ret, gC_EnterGuildScene_Ret.Result);
			CEventManager.Instance.FireEvent(EEventType.GC_ON_GUILDSCENE_BOSS_ID_CHANGE);
		}
	}
}
