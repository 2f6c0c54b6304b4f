/*
 * On a close message of the expected type, restores the camera through the camera logic helper;
 * any other message object is ignored.
 */
using System;
using Games.GlobeDefine;
using Lidgren.Network;
using Games.Events;
using Shark;
using Games.LogicObj;

public class GC_CloseCSprocess_Handler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_CloseCSprocess receiveMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CloseCSprocess;
		if (receiveMsg == null)
		{
			return;
		}
        CameraLogicHelper.Instance.RecoverCamera();
	}
}
