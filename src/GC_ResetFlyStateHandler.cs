/*
 * Sets another player's flight state to match the server. Only characters found in the scene that
 * cast to Obj_OtherPlayer are handled; the message is dropped for anything else. A flying player
 * is put into fly idle at the full 3D position, and any other is landed there. In both cases the
 * facing is converted from the server direction.
 */
using System;
using ixlavo.hotfix;
using Games.GlobeDefine;
using Lidgren.Network;
using Shark;
using Games.Events;

internal class GC_ResetFlyStateHandler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_ResetFlyState receiveMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ResetFlyState;
		if (receiveMsg == null)
		{
			return;
		}
		
		var otherPlayer = Singleton<ObjManager>.Instance.FindObjCharacterInScene(receiveMsg.ObjId) as Games.LogicObj.Obj_OtherPlayer;
		if (otherPlayer == null)
		{
			return;
		}
		if (receiveMsg.IsFlying)
		{
            // Unlike the move and stop handlers, the server's y value is used here, not a terrain
            // height.
            otherPlayer.GoToFlyIdle(new UnityEngine.Vector3(receiveMsg.PosX, receiveMsg.PosY, receiveMsg.PosZ),
                UnityEngine.Vector3.zero, UnityEngine.Vector3.zero, 0f, -1, false);
		}
		else
		{
			otherPlayer.GoToLand(new UnityEngine.Vector3(receiveMsg.PosX, receiveMsg.PosY, receiveMsg.PosZ));
		}
        // Rotation is set after the state change, whichever branch ran.
        otherPlayer.ObjTransform.rotation = Utils.DirServerToClient(receiveMsg.FaceDir);
	}
}
