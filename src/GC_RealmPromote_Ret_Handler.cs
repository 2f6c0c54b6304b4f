/*
 * Execute has an empty body; the realm promote reply is received but causes no client change here.
 */
using System;
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Events;

public class GC_RealmPromote_Ret_Handler
{
	
	public static void Execute(System.Object msg, NetConnection conn)
	{
	}
}
