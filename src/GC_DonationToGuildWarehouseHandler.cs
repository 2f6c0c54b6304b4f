/*
 * Handles the reply to donating an item to the guild warehouse. The low-quality result shows a tip
 * and fires the donation-success event. Success broadcasts the new donation integral plus the
 * warehouse equipment and record lists from the message.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;

public class GC_DonationToGuildWarehouseHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_DonationToGuildWarehouse_Ret pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DonationToGuildWarehouse_Ret;
        if(null == pGCMsg)
        {
            return;
        }
        // RetType values not listed fall through to default and change nothing.
        switch((uint)pGCMsg.RetType)
        {
            case (uint)(EDonationToGuildWarehouseRetType.RetTypeEquipToLowQuality):
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3284}"));
                CEventManager.Instance.FireEvent(EEventType.ON_DONATION_ITEM_SUCCESS);
                break;
            // This case does not fire ON_DONATION_ITEM_SUCCESS; within this switch only the
            // low-quality case fires it.
            case (uint)(EDonationToGuildWarehouseRetType.RetTypeSucceed):
                CEventManager.Instance.FireEvent<long>(EEventType.ON_UPDATE_DONATION_INTEGRAL, pGCMsg.DonationIntegral);
                CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>>(EEventType.ON_UPDATE_EQUIPMENT, pGCMsg.GuildWarehouse.EquipItem);
                CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord>>(EEventType.ON_UPDATE_RECORD, pGCMsg.GuildWarehouse.GuildDonationRecord);
                break;
            default:
                break;
        }
	}
}
