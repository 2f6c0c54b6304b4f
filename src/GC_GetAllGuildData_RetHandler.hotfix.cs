/*
 * Handles the reply that lists all guilds. The guild data is stored only when Result is 0, while
 * the result event fires for every code.
 */
using Lidgren.Network;
using Shark;

public class GC_GetAllGuildData_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_GetAllGuildData_Ret gC_GetAllGuildData_Ret = msg as GC_DispatchEventList.GC_GetAllGuildData_Ret;
		if (gC_GetAllGuildData_Ret != null)
		{
			if (gC_GetAllGuildData_Ret.Result == 0)
			{
				GameManager.gameManager.GuildManager.SetGuildsData(gC_GetAllGuildData_Ret.GuildData);
			}
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_GetAllGuildData_Ret, gC_GetAllGuildData_Ret.Result);
		}
	}
}
