/*
 * Execute has an empty body, so this reply is received but changes nothing on the client.
 */
using System;
using Lidgren.Network;
using Shark;

public class GC_StarPicture_SaveRedrawResult_Handler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
        
	}
}
