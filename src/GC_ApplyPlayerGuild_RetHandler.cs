/*
 * Reacts to the reply to a guild application by checking Result against a fixed set of codes, each
 * of which shows its own tip, and then always fires the apply event with the code. The checks are
 * separate ifs on one value, so at most one branch runs; a code not listed only fires the event.
 */
using Lidgren.Network;
using Shark;

public class GC_ApplyPlayerGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_ApplyPlayerGuild_Ret gC_ApplyPlayerGuild_Ret = msg as GC_DispatchEventList.GC_ApplyPlayerGuild_Ret;
		if (gC_ApplyPlayerGuild_Ret != null)
		{
			// Code 64 closes the guild list and, when the player holds a guild id other than -1,
			// asks for that guild's data and shows a tip.
			if (gC_ApplyPlayerGuild_Ret.Result == 64)
			{
				UIManager.CloseUI(UIInfo.GuildListUI, false, false, null, new object[0]);
				if (GameManager.gameManager.PlayerDataPool.GuildId != -1L)
				{
					GameManager.gameManager.GuildManager.GetCurGuildDataMsg(GameManager.gameManager.PlayerDataPool.GuildId);
					MessageTipManager.ShowTips(3200, new object[0]);
				}
			}
			if (gC_ApplyPlayerGuild_Ret.Result == 0)
			{
				MessageTipManager.ShowTips(3269, new object[0]);
			}
			if (gC_ApplyPlayerGuild_Ret.Result == 62)
			{
				MessageTipManager.ShowTips(3209, new object[0]);
			}
			if (gC_ApplyPlayerGuild_Ret.Result == 60)
			{
				MessageTipManager.ShowTips(3206, new object[0]);
			}
			if (gC_ApplyPlayerGuild_Ret.Result == 63)
			{
				MessageTipManager.ShowTips(3207, new object[0]);
			}
			if (gC_ApplyPlayerGuild_Ret.Result == 65)
			{
				MessageTipManager.ShowTips(3203, new object[0]);
			}
			if (gC_ApplyPlayerGuild_Ret.Result == 105)
			{
				MessageTipManager.ShowTips(3346, new object[0]);
			}
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_ApplyPlayerGuild_Ret, gC_ApplyPlayerGuild_Ret.Result);
		}
	}
}
