/*
 * Handles the upgrade reply for one of the player's guild formations by showing a tip chosen by
 * the result code. On success it also raises that formation's stored level by one and notifies
 * listeners.
 */
using Lidgren.Network;
using Shark;

public class GC_UpgradePlayerFormation_RetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_UpgradePlayerFormation_Ret gC_UpgradePlayerFormation_Ret = msg as GC_DispatchEventList.GC_UpgradePlayerFormation_Ret;
		if (gC_UpgradePlayerFormation_Ret != null)
		{
			if (gC_UpgradePlayerFormation_Ret.Result == 1)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{3539}", new object[0]));
			}
			if (gC_UpgradePlayerFormation_Ret.Result == 60)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{3536}", new object[0]));
			}
			if (gC_UpgradePlayerFormation_Ret.Result == 63)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{3537}", new object[0]));
			}
			if (gC_UpgradePlayerFormation_Ret.Result == 56)
			{
				// For code 56 the tip is formatted with the money name, which is taken by casting
				// MoneyType to MONEYTYPE.
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{3535}", new object[]
				{
					ixlavo.hotfix.Utils.GetMoneyName((MONEYTYPE)gC_UpgradePlayerFormation_Ret.MoneyType)
				}));
			}
			if (gC_UpgradePlayerFormation_Ret.Result == 0)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ON_MESSAGETIPS, StrDictionary.GetClientDictionaryString("#{85010}", new object[0]));
				GameManager.gameManager.SoundManager.PlaySoundEffect(21038, 1f);
				// FormationIndex picks the entry to raise and must be in range for
				// GuildFormationList; an entry of 3 at index 2 becomes 4. The level event fires
				// before CheckZhanZhen runs.
				GameManager.gameManager.PlayerDataPool.GuildFormationList[gC_UpgradePlayerFormation_Ret.FormationIndex]++;
				CEventManager.Instance.FireEvent<int>(EEventType.ON_GUILD_FORMATION_LVUP, gC_UpgradePlayerFormation_Ret.FormationIndex);
				GameManager.gameManager.UpAndRedPointManager.CheckZhanZhen();
			}
		}
	}
}
