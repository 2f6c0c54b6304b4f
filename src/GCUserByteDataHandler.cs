/*
 * Hands the card list from the server's byte-data message to the player's card game data; messages
 * of another type are ignored.
 */
using System;
using Lidgren.Network;
using Shark;

public class GCUserByteDataHandler
{
	
	public static void Execute(System.Object msg, NetConnection conn)
	{
        GC_DispatchEventList.GC_UserByteData receiveMsg = msg as GC_DispatchEventList.GC_UserByteData;

        if (receiveMsg == null)
			return;

        GameManager.gameManager.PlayerDataPool.CardGameData.FillCards(receiveMsg.m_Card);
	}
}
