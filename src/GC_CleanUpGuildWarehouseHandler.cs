/*
 * Reacts to the result of a guild warehouse clean-up request. Failure results show a dictionary
 * string as a tip. On success the message's equipment list and donation records are broadcast,
 * followed by a separate clean-up event.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;

public class GC_CleanUpGuildWarehouseHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CleanUpGuildWarehouse_Ret pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CleanUpGuildWarehouse_Ret;
        if(null == pGCMsg)
        {
            return;
        }

        // RetType and each enum member are both cast to uint so they can be compared. Values not
        // listed fall to default and are ignored.
        switch ((uint)pGCMsg.RetType)
        {
            case (uint)(ECleanUpGuildWarehouseRetType.RetTypeNotEnoughIntegral):
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3290}"));
                break;
            case (uint)(ECleanUpGuildWarehouseRetType.RetTypeBoxNotFull):
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3290}"));
                break;
            case (uint)(ECleanUpGuildWarehouseRetType.RetTypeBagSpaceFull):
                MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3283}"));
                break;
            case (uint)(ECleanUpGuildWarehouseRetType.RetTypeSucceed):
                // Listeners are handed the message's own lists; no copy is made in this handler.
                CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>>(EEventType.ON_UPDATE_EQUIPMENT, pGCMsg.GuildWarehouse.EquipItem);
                CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord>>(EEventType.ON_UPDATE_RECORD, pGCMsg.GuildWarehouse.GuildDonationRecord);
                CEventManager.Instance.FireEvent(EEventType.ON_UPDATE_CLEAN_UP);
                break;
            default:
                break;
        }
	}
}
