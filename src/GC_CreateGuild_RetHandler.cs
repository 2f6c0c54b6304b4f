/*
 * Handles a guild creation reply. On success it stores the new guild's data, rechecks upgrade and
 * red point markers and copies the guild boss id into the player data; the result event fires
 * either way.
 */
using Lidgren.Network;
using Shark;

public class GC_CreateGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_CreateGuild_Ret gC_CreateGuild_Ret = msg as GC_DispatchEventList.GC_CreateGuild_Ret;
		if (gC_CreateGuild_Ret != null)
		{
			if (gC_CreateGuild_Ret.Result == 0)
			{
				GameManager.gameManager.GuildManager.SetGuildMemberData(gC_CreateGuild_Ret.GuildData);
				GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
				GameManager.gameManager.PlayerDataPool.GuildBossId = gC_CreateGuild_Ret.GuildData.GuildBossId;
			}
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_CreateGuild_Ret, gC_CreateGuild_Ret.Result);
		}
	}
}
