/*
 * When removing a player from the guild succeeds, it replaces the stored guild member data with
 * the returned data and closes the leader choice UI; the result event fires either way.
 */
using Lidgren.Network;
using Shark;

public class GC_DeletePlayerGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_DeletePlayerGuild_Ret gC_DeletePlayerGuild_Ret = msg as GC_DispatchEventList.GC_DeletePlayerGuild_Ret;
		if (gC_DeletePlayerGuild_Ret != null)
		{
			if (gC_DeletePlayerGuild_Ret.Result == 0)
			{
				GameManager.gameManager.GuildManager.SetGuildMemberData(gC_DeletePlayerGuild_Ret.GuildData);
				UIManager.CloseUI(UIInfo.GuildLeaderChooseUI, true, false, null, new object[0]);
			}
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_DeletePlayerGuild_Ret, gC_DeletePlayerGuild_Ret.Result);
		}
	}
}
