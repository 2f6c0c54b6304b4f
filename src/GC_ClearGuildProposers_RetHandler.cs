/*
 * When clearing guild proposers succeeds, it empties the stored proposer list. It then fires both
 * the get-proposers and the clear-proposers events with the result, so views bound to either one
 * refresh.
 */
using Lidgren.Network;
using Shark;

public class GC_ClearGuildProposers_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_ClearGuildProposers_Ret gC_ClearGuildProposers_Ret = msg as GC_DispatchEventList.GC_ClearGuildProposers_Ret;
		if (gC_ClearGuildProposers_Ret != null)
		{
			if (gC_ClearGuildProposers_Ret.Result == 0)
			{
				GameManager.gameManager.GuildManager.SetGuildProposersClear();
			}
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_GetGuildProposers_Ret, gC_ClearGuildProposers_Ret.Result);
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_ClearGuildProposers_Ret, gC_ClearGuildProposers_Ret.Result);
		}
	}
}
