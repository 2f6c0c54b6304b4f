/*
 * Adds the server's new JuHun units to JuHunData, fires the unit and hole change events and
 * refreshes red points. Then, for each unit, it shows an item tip and posts an obtain-item chat
 * message with count 1.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;

public class GC_AddNewJuHunHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_AddNewJuHun vMsg = msg as GC_SearchFriend_Ret.GC_AddNewJuHun;
        if (vMsg == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JuHunData.AddNewJuHun(vMsg.List);
        CEventManager.Instance.FireEvent(EEventType.OnJuHunUnitChange);
        CEventManager.Instance.FireEvent(EEventType.OnJuHunHoleChange);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();

        // Each entry gets one tip and one chat line, keyed by its Id, so a list with repeated ids
        // yields repeated notices.
        for (int i = 0; i < vMsg.List.Count; i++)
        {
            int vId = vMsg.List[i].Id;
            MessageTipManager.ShowItemTips(vId, 1);
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.SM_OBTAIN_ITEM, vId, 1);
        }
    }
}
