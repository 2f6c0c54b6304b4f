/*
 * Forwards a card data update to the card game data. As with challenge and redraw, the update is
 * dropped when either card collection is null or empty.
 */
using System;
using Lidgren.Network;
using Shark;
using Games.Events;

public class GC_Update_Card_Data_Handler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
        

        GC_DispatchEventList.GC_Update_Card_Data receiveMsg = msg as GC_DispatchEventList.GC_Update_Card_Data;

        if (receiveMsg == null)
            return;
        // Both collections must be non-empty; their sizes are not compared with each other.
        if (null == receiveMsg.cardsId || null == receiveMsg.cardsAmount || receiveMsg.cardsId.Count == 0 ||
            receiveMsg.cardsAmount.Length == 0)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.CardGameData.UpdateCardData(receiveMsg);
       

    }
}
