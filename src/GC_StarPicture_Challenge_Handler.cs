/*
 * Passes a star-picture challenge reply to the card game data. This happens only when both the
 * card id and the amount collections are present and non-empty; otherwise the reply is ignored.
 */
using System;
using Lidgren.Network;
using Shark;

public class GC_StarPicture_Challenge_Handler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
        GC_DispatchEventList.GC_StarPicture_Challenge_Ret receiveMsg = msg as GC_DispatchEventList.GC_StarPicture_Challenge_Ret;

        if (receiveMsg == null)
            return;
        // cardsId is checked by Count and cardsAmount by Length; the two sizes are not compared
        // with each other.
        if (null == receiveMsg.cardsId || null == receiveMsg.cardsAmount || receiveMsg.cardsId.Count == 0 ||
            receiveMsg.cardsAmount.Length == 0)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.CardGameData.Challenge(receiveMsg);
    }
}
