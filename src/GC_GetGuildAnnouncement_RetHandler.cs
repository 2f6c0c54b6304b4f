/*
 * Stores the guild announcement from the reply without checking the result code, then fires the
 * announcement event with that code so listeners can judge success.
 */
using Lidgren.Network;
using Shark;

public class GC_GetGuildAnnouncement_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_GetGuildAnnouncement_Ret gC_GetGuildAnnouncement_Ret = msg as GC_DispatchEventList.GC_GetGuildAnnouncement_Ret;
		if (gC_GetGuildAnnouncement_Ret != null)
		{
			GameManager.gameManager.GuildManager.SetGuildAnnouncement(gC_GetGuildAnnouncement_Ret.Announcement);
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_GetGuildAnnouncement_Ret, gC_GetGuildAnnouncement_Ret.Result);
		}
	}
}
