/*
 * Stores the returned guild proposers whatever the result code, then fires the get-proposers event
 * so views bound to the list can redraw.
 */
using Lidgren.Network;
using Shark;

public class GC_GetGuildProposers_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_GetGuildProposers_Ret gC_GetGuildProposers_Ret = msg as GC_DispatchEventList.GC_GetGuildProposers_Ret;
		if (gC_GetGuildProposers_Ret != null)
		{
			GameManager.gameManager.GuildManager.SetGuildProposers(gC_GetGuildProposers_Ret.Proposers);
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_GetGuildProposers_Ret, gC_GetGuildProposers_Ret.Result);
		}
	}
}
