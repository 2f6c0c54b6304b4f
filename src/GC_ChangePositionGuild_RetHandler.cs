/*
 * Applies the reply to a guild position change. On success it moves the position between the
 * promoted and demoted player ids and closes the leader choice UI. The event carries the result,
 * the position and the demoted id, and the honor title is refreshed afterwards whatever the
 * result.
 */
using Lidgren.Network;
using Shark;

public class GC_ChangePositionGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_ChangePositionGuild_Ret gC_ChangePositionGuild_Ret = msg as GC_DispatchEventList.GC_ChangePositionGuild_Ret;
		if (gC_ChangePositionGuild_Ret != null)
		{
			if (gC_ChangePositionGuild_Ret.Result == 0)
			{
				GameManager.gameManager.GuildManager.ChangeMemberPosition(gC_ChangePositionGuild_Ret.GuildPosition, gC_ChangePositionGuild_Ret.UpPlayerId, gC_ChangePositionGuild_Ret.DownPlayerId);
				UIManager.CloseUI(UIInfo.GuildLeaderChooseUI, true, false, null, new object[0]);
			}
			CEventManager.Instance.FireEvent<int, int, long>(EEventType.ON_GC_ChangePositionGuild_Ret, gC_ChangePositionGuild_Ret.Result, gC_ChangePositionGuild_Ret.GuildPosition, gC_ChangePositionGuild_Ret.DownPlayerId);
			if (GameManager.gameManager.PlayerDataPool != null)
			{
				GameManager.gameManager.PlayerDataPool.HonorData.UpdateGuildTile();
			}
		}
	}
}
