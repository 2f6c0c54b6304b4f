/*
 * When refusing an applicant succeeds, it replaces the stored proposer list with the one in the
 * reply; the refuse event fires with the result code either way.
 */
using Lidgren.Network;
using Shark;

public class GC_RefusePlayerGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_RefusePlayerGuild_Ret gC_RefusePlayerGuild_Ret = msg as GC_DispatchEventList.GC_RefusePlayerGuild_Ret;
		if (gC_RefusePlayerGuild_Ret != null)
		{
			if (gC_RefusePlayerGuild_Ret.Result == 0)
			{
				GameManager.gameManager.GuildManager.SetGuildProposers(gC_RefusePlayerGuild_Ret.Proposers);
			}
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_RefusePlayerGuild_Ret, gC_RefusePlayerGuild_Ret.Result);
		}
	}
}
