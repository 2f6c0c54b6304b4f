using Lidgren.Network;
using Shark;

/// <summary>
/// Shows a notice for each known apply result; several codes may be checked but only one matches.
/// </summary>
public class GC_ApplyPlayerGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_ApplyPlayerGuild_Ret gC_ApplyPlayerGuild_Ret = msg as GC_DispatchEventList.GC_ApplyPlayerGuild_Ret;
		bool flag = gC_ApplyPlayerGuild_Ret == null;
		if (!flag)
		{
			// Code 64 closes the guild list and, if the player now has a guild id other than -1,
			// asks for that guild's data.
			bool flag2 = gC_ApplyPlayerGuild_Ret.Result == 64;
			if (flag2)
			{
				UIManager.CloseUI(UIInfo.GuildListUI, false, false, null, new object[0]);
				bool flag3 = GameManager.gameManager.PlayerDataPool.GuildId != -1L;
				if (flag3)
				{
					GameManager.gameManager.GuildManager.GetCurGuildDataMsg(GameManager.gameManager.PlayerDataPool.GuildId);
					MessageTipManager.ShowTips(3200, new object[0]);
				}
			}
			// Codes 0, 62, 60, 63, 65 and 105 each show their own tip; other codes show none.
			bool flag4 = gC_ApplyPlayerGuild_Ret.Result == 0;
			if (flag4)
			{
				MessageTipManager.ShowTips(3269, new object[0]);
			}
			bool flag5 = gC_ApplyPlayerGuild_Ret.Result == 62;
			if (flag5)
			{
				MessageTipManager.ShowTips(3209, new object[0]);
			}
			bool flag6 = gC_ApplyPlayerGuild_Ret.Result == 60;
			if (flag6)
			{
				MessageTipManager.ShowTips(3206, new object[0]);
			}
			bool flag7 = gC_ApplyPlayerGuild_Ret.Result == 63;
			if (flag7)
			{
				MessageTipManager.ShowTips(3207, new object[0]);
			}
			bool flag8 = gC_ApplyPlayerGuild_Ret.Result == 65;
			if (flag8)
			{
				MessageTipManager.ShowTips(3203, new object[0]);
			}
			bool flag9 = gC_ApplyPlayerGuild_Ret.Result == 105;
			if (flag9)
			{
				MessageTipManager.ShowTips(3346, new object[0]);
			}
			// Fired for every result, whether or not a tip was shown.
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_ApplyPlayerGuild_Ret, gC_ApplyPlayerGuild_Ret.Result);
		}
	}
}
