/*
 * Handles the reply that carries the player's own guild members, taking one of two paths by result
 * code before it always fires the result event. Code 105 with a guild guid other than -1 refreshes
 * the stored guild data, red points, main UI and friend views, and rebuilds the lucky packet list.
 * Code 0 stores the data and boss id and opens the guild tab if it is not shown.
 */
using Lidgren.Network;
using Shark;
using System;
using System.Collections.Generic;

public class GC_GetAllGuildMembersData_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_GetAllGuildMembersData_Ret gC_GetAllGuildMembersData_Ret = msg as GC_DispatchEventList.GC_GetAllGuildMembersData_Ret;
		if (gC_GetAllGuildMembersData_Ret != null)
		{
			if (gC_GetAllGuildMembersData_Ret.Result == 105 && gC_GetAllGuildMembersData_Ret.GuildData.Guid != -1L)
			{
				GameManager.gameManager.GuildManager.SetGuildMemberData(gC_GetAllGuildMembersData_Ret.GuildData);
				GameManager.gameManager.GuildManager.SetGuildRedPoints();
				CEventManager.Instance.FireEvent<bool>(EEventType.MAINUI_OPENTOOLBAGUILD, GameManager.gameManager.PlayerDataPool.GuildAlertType);
				CEventManager.Instance.FireEvent(EEventType.ON_FRENDS_REFRESH);
				// The lucky packet list is replaced with a new list filled from this reply, and it
				// is sorted before its alert state is read.
				GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>();
				GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.Clear();
				GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.AddRange(gC_GetAllGuildMembersData_Ret.GuildData.GuildLuckyPackets);
				GuildLuckyPacketUI.SortGuildLuckyPacket();
				CEventManager.Instance.FireEvent<bool>(EEventType.ON_GULILD_LUCKYPACKET_STATE_CHANGE, GuildLuckyPacketUI.CheckGuildLuckyPacketAlert());
			}
			if (gC_GetAllGuildMembersData_Ret.Result == 0)
			{
				GameManager.gameManager.GuildManager.SetGuildMemberData(gC_GetAllGuildMembersData_Ret.GuildData);
				GameManager.gameManager.PlayerDataPool.GuildBossId = gC_GetAllGuildMembersData_Ret.GuildData.GuildBossId;
				GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
				// The tab is opened and new base attributes are requested only when the tab is not
				// already open, so a repeated reply does not send the request again.
				if (!UIManager.GetUIByUIInfo(UIInfo.GuildTabUI))
				{
					UIManager.ShowUI(UIInfo.GuildTabUI, null, new object[0]);
					GC_DispatchEventList.CG_GetNewBaseAttr getNewBaseAttrMsg = new GC_DispatchEventList.CG_GetNewBaseAttr();
					NetworkSystem.Instance.SendMessage(getNewBaseAttrMsg);
				}
			}
			CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_GetAllGuildMembersData_RET, gC_GetAllGuildMembersData_Ret.Result);
		}
	}
}
