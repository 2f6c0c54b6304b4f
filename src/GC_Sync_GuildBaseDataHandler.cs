/*
 * Applies one field of the player's guild base data, chosen by DataType, by writing it into the
 * player data pool and firing change events where views need them. Each branch is a separate if on
 * the same value, so at most one runs, and a type not listed changes nothing. Types 5 and 9 share
 * an alert pattern: GuildAlertType is first rebuilt from the stored member, group and welfare
 * flags, then compared with the value the incoming flags would give.
 */
using Lidgren.Network;
using Shark;

public class GC_Sync_GuildBaseDataHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_Sync_GuildBaseData gC_Sync_GuildBaseData = msg as GC_DispatchEventList.GC_Sync_GuildBaseData;
		if (gC_Sync_GuildBaseData != null)
		{
			if (gC_Sync_GuildBaseData.DataType == 1)
			{
				GameManager.gameManager.PlayerDataPool.GuildId = gC_Sync_GuildBaseData.GuildId;
				CEventManager.Instance.FireEvent(EEventType.ON_GC_GUILD_ID_CHANGE);
                // When the new guild id is negative, the lucky packet alert is switched off as
                // well.
                if (gC_Sync_GuildBaseData.GuildId < 0)
                {
                    CEventManager.Instance.FireEvent<bool>(EEventType.ON_GULILD_LUCKYPACKET_STATE_CHANGE, false);
                }
			}
			if (gC_Sync_GuildBaseData.DataType == 10)
			{
				GameManager.gameManager.PlayerDataPool.CurrentGuildContribute = gC_Sync_GuildBaseData.CurContribute;
			}
			if (gC_Sync_GuildBaseData.DataType == 11)
			{
				GameManager.gameManager.PlayerDataPool.FrozenContribute = gC_Sync_GuildBaseData.FrozenContribute;
			}
			if (gC_Sync_GuildBaseData.DataType == 5)
			{
				GameManager.gameManager.PlayerDataPool.GuildAlertType = (GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.WelfareAlert);
				// The comparison mixes the incoming member and group flags with the stored welfare
				// flag, so it must run before the stored flags are overwritten below. Example:
				// with all stored flags false and an incoming group flag of true, the old type is
				// false and the new one is true, so the type is set to true and the main UI event
				// fires with true.
				if (GameManager.gameManager.PlayerDataPool.GuildAlertType != (gC_Sync_GuildBaseData.GuildAlert.GroupAlert || gC_Sync_GuildBaseData.GuildAlert.MemberAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.WelfareAlert))
				{
					GameManager.gameManager.PlayerDataPool.GuildAlertType = (gC_Sync_GuildBaseData.GuildAlert.GroupAlert || gC_Sync_GuildBaseData.GuildAlert.MemberAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.WelfareAlert);
					CEventManager.Instance.FireEvent<bool>(EEventType.MAINUI_OPENTOOLBAGUILD, gC_Sync_GuildBaseData.GuildAlert.MemberAlert || gC_Sync_GuildBaseData.GuildAlert.GroupAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.WelfareAlert);
				}
				// Only the member and group flags are taken from this message, and the welfare
				// flag keeps its stored value. GroupList is appended to the existing red point
				// list rather than replacing it.
				GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert = gC_Sync_GuildBaseData.GuildAlert.MemberAlert;
				GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert = gC_Sync_GuildBaseData.GuildAlert.GroupAlert;
				GameManager.gameManager.PlayerDataPool.GuildGroupRedPoint.AddRange(gC_Sync_GuildBaseData.GuildAlert.GroupList);
				CEventManager.Instance.FireEvent(EEventType.ON_GUILDDATA_CHANGE);
				CEventManager.Instance.FireEvent(EEventType.ON_FRENDS_REFRESH);
				CEventManager.Instance.FireEvent<bool>(EEventType.RECRUIT_HALL_NEW_APPLY_STATE_CHANGE, gC_Sync_GuildBaseData.GuildAlert.MemberAlert);
				CEventManager.Instance.FireEvent<bool, System.Collections.Generic.List<int>>(EEventType.GUIDLD_GROU_APPLY_ALARM_STATE_CHANGE, gC_Sync_GuildBaseData.GuildAlert.GroupAlert, gC_Sync_GuildBaseData.GuildAlert.GroupList);
			}
			if (gC_Sync_GuildBaseData.DataType == 9)
			{
				GameManager.gameManager.PlayerDataPool.GuildAlertType = (GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.WelfareAlert);
				// The same pattern applies to welfare: the stored member and group flags are
				// combined with the incoming welfare flag, and the event fires only when the
				// combined alert changes.
				if (GameManager.gameManager.PlayerDataPool.GuildAlertType != (GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert || gC_Sync_GuildBaseData.GuildAlert.WelfareAlert))
				{
					GameManager.gameManager.PlayerDataPool.GuildAlertType = (GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert || gC_Sync_GuildBaseData.GuildAlert.WelfareAlert);
					CEventManager.Instance.FireEvent<bool>(EEventType.MAINUI_OPENTOOLBAGUILD, GameManager.gameManager.PlayerDataPool.GuildAlert.MemberAlert || GameManager.gameManager.PlayerDataPool.GuildAlert.GroupAlert || gC_Sync_GuildBaseData.GuildAlert.WelfareAlert);
				}
				GameManager.gameManager.PlayerDataPool.GuildAlert.WelfareAlert = gC_Sync_GuildBaseData.GuildAlert.WelfareAlert;
				CEventManager.Instance.FireEvent(EEventType.ON_GUILDDATA_CHANGE);
				CEventManager.Instance.FireEvent(EEventType.ON_FRENDS_REFRESH);
				CEventManager.Instance.FireEvent<bool>(EEventType.ON_GUILD_WELFARE_ALARM_STATE_CHANGE, gC_Sync_GuildBaseData.GuildAlert.WelfareAlert);
			}
			if (gC_Sync_GuildBaseData.DataType == 4)
			{
				GameManager.gameManager.PlayerDataPool.GuildSceneInstId = gC_Sync_GuildBaseData.GuildSceneInstId;
			}
			if (gC_Sync_GuildBaseData.DataType == 2)
			{
				GameManager.gameManager.PlayerDataPool.GuildName = gC_Sync_GuildBaseData.GuildName;
			}
			if (gC_Sync_GuildBaseData.DataType == 3)
			{
				// A change of position also refreshes the honor guild title.
				GameManager.gameManager.PlayerDataPool.GuildPosition = gC_Sync_GuildBaseData.GuildPosition;
				GameManager.gameManager.PlayerDataPool.HonorData.UpdateGuildTile();
			}
			if (gC_Sync_GuildBaseData.DataType == 12)
			{
				GameManager.gameManager.PlayerDataPool.GuildLevel = gC_Sync_GuildBaseData.GuildLevel;
			}
		}
	}
}
