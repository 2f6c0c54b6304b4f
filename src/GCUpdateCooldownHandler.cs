/*
 * Replaces the main player's cooldown data with the server's list, then fires one event so every
 * cooldown display refreshes.
 */
using System;
using Lidgren.Network;
using Shark;
using Games.Events;

public class GCUpdateCooldownHandler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
        GC_DispatchEventList.GC_UpdateCoolDown receiveMsg = msg as GC_DispatchEventList.GC_UpdateCoolDown;

		if (receiveMsg == null)
			return;

        GameManager.gameManager.PlayerDataPool.CoolDownData.FillData(receiveMsg.m_CdData);
        CEventManager.Instance.FireEvent(EEventType.Event_Refresh_All_CD);

        return;
	}
}
