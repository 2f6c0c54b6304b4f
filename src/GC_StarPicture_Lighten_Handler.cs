/*
 * Forwards a star-picture lighten reply to the card game data as it is; unlike challenge and
 * redraw, the card lists are not checked first.
 */
using System;
using Lidgren.Network;
using Shark;

public class GC_StarPicture_Lighten_Handler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
        GC_DispatchEventList.GC_StarPicture_Lighten_Ret receiveMsg = msg as GC_DispatchEventList.GC_StarPicture_Lighten_Ret;

        if (receiveMsg == null)
            return;
        GameManager.gameManager.PlayerDataPool.CardGameData.Lighten(receiveMsg);
    }
}
