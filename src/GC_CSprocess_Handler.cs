/*
 * Execute has an empty body, so this message is accepted and changes nothing on the client.
 */
using System;
using Games.GlobeDefine;
using Lidgren.Network;
using Games.Events;
using Shark;
using Games.LogicObj;

public class GC_CSprocess_Handler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
	}
}
