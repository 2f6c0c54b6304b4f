/*
 * Handles the reply to taking an item out of the guild warehouse. Each failure result shows a
 * dictionary string as a tip. Success broadcasts the updated equipment list, donation records and
 * donation integral, then clears the player's IsGetEquipByGuildWarehouse flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;

public class GC_ExchangeItemFromGuildWarehouseHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeItemFromGuildWarehouse_Ret pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeItemFromGuildWarehouse_Ret;
        if (null == pGCMsg)
        {
            return;
        }
        // RetType and the enum members are both cast to uint for comparison; results outside the
        // listed cases are ignored.
        switch ((uint)pGCMsg.RetType)
        {
            // The coin and integral shortfalls show the same dictionary string.
            case (uint)(EExchangeItemFromGuildWarehouseRetType.RetTypeCoinNotEnough):
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3287}"));
                break;
            case (uint)(EExchangeItemFromGuildWarehouseRetType.RetTypeIntegralNotEnough):
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3287}"));
                break;
            case (uint)(EExchangeItemFromGuildWarehouseRetType.RetTypeItemNotExist):
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3286}"));
                break;
            case (uint)(EExchangeItemFromGuildWarehouseRetType.RetTypeGuildWarehouseLevelNotEnough):
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3285}"));
                break;
            case (uint)(EExchangeItemFromGuildWarehouseRetType.RetTypeSucceed):
                CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>>(EEventType.ON_UPDATE_EQUIPMENT, pGCMsg.GuildWarehouse.EquipItem);
                CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord>>(EEventType.ON_UPDATE_RECORD, pGCMsg.GuildWarehouse.GuildDonationRecord);
                CEventManager.Instance.FireEvent<long>(EEventType.ON_UPDATE_DONATION_INTEGRAL, pGCMsg.DonationIntegral);
                // The flag is cleared only on success; on a failure or an unknown result it keeps
                // its previous value.
                GameManager.gameManager.PlayerDataPool.IsGetEquipByGuildWarehouse = false;
                break;
            default:
                break;
        }
	}
}
