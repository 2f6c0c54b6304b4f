/*
 * Opens the guild warehouse panel and fills it from the server's warehouse message once the panel
 * is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;

public class GC_OpenGuildWarehouseHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenGuildWarehouse_Ret pGCMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenGuildWarehouse_Ret;
        if(null == pGCMsg)
        {
            return;
        }
        // The message is handed to ShowUI and returns as param[0] in the callback, so the events
        // fire after the panel is shown rather than before.
        UIManager.ShowUI(UIInfo.GuildWarehousePanel, UpdateWarehousePanel, pGCMsg);
	}
	
	/// <summary>
	/// bSuccess is not checked, so the three events fire regardless of its value. The events send
	/// the equipment list, the donation integral and the donation records.
	/// </summary>
	static void UpdateWarehousePanel(bool bSuccess, object[] param)
    {
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenGuildWarehouse_Ret pGCMsg = param[0] as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenGuildWarehouse_Ret;

        CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>>(EEventType.ON_UPDATE_EQUIPMENT, pGCMsg.GuildWarehouse.EquipItem);
        CEventManager.Instance.FireEvent<long>(EEventType.ON_UPDATE_DONATION_INTEGRAL, pGCMsg.DonationIntegral);
        CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord>>(EEventType.ON_UPDATE_RECORD, pGCMsg.GuildWarehouse.GuildDonationRecord);
    }
}
