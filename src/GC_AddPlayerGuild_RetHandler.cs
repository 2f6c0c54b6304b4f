/*
 * Handles the server's reply to adding a player to the guild. When Result is 0 it stores the
 * returned guild data and shows a tip with the added player's name; the result event fires for
 * every code.
 */
using Lidgren.Network;
using Shark;

public class GC_AddPlayerGuild_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_AddPlayerGuild_Ret gC_AddPlayerGuild_Ret = msg as GC_DispatchEventList.GC_AddPlayerGuild_Ret;
		if (gC_AddPlayerGuild_Ret != null)
		{
            if (gC_AddPlayerGuild_Ret.Result == 0)
			{
				GameManager.gameManager.GuildManager.SetGuildMemberData(gC_AddPlayerGuild_Ret.GuildData);
				string namesByPlayerId = GameManager.gameManager.GuildManager.GetNamesByPlayerId(gC_AddPlayerGuild_Ret.AddedPlayerId);
				MessageTipManager.ShowTips(3224, new object[]
				{
					namesByPlayerId
				});
			}

			// Fired for every result, failures included, so listeners can react to the code
			// themselves.
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_AddPlayerGuild_Ret, gC_AddPlayerGuild_Ret.Result);
        }
	}
}
