/*
 * Handles a guild upgrade reply by showing a message tip chosen by the result code. Codes 1, 56,
 * 60 and 59 each map to their own dictionary string, and any other nonzero code shows nothing.
 */
using Lidgren.Network;
using Shark;

public class GC_UpgradeGuild_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_UpgradeGuild_Ret gC_UpgradeGuild_Ret = msg as GC_DispatchEventList.GC_UpgradeGuild_Ret;
		if (gC_UpgradeGuild_Ret != null)
		{
			if (gC_UpgradeGuild_Ret.Result == 1)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{3539}", new object[0]));
			}
			if (gC_UpgradeGuild_Ret.Result == 56)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{1663134}", new object[0]));
			}
			if (gC_UpgradeGuild_Ret.Result == 60)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{1663136}", new object[0]));
			}
			if (gC_UpgradeGuild_Ret.Result == 59)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{1663137}", new object[0]));
			}
			// On success it shows its tip, plays a sound and writes the new level and capital into
			// the current guild record held for members. It then fires the recruit hall update so
			// views read them again.
			if (gC_UpgradeGuild_Ret.Result == 0)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{85010}", new object[0]));
				GameManager.gameManager.SoundManager.PlaySoundEffect(21037, 1f);
				GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.GuildLevel = gC_UpgradeGuild_Ret.GuildLevel;
				GameManager.gameManager.GuildManager.GuildContainerForMem.CurGuild.Capital = gC_UpgradeGuild_Ret.GuildCapital;
				CEventManager.Instance.FireEvent(EEventType.RECRUIT_HALL_INFO_UPDATE);
			}
		}
	}
}
