/*
 * Applies a server stop order, using the same lookups and early exits as the move handler. For an
 * uncreated character, the pending init data is marked not moving and given the terrain-snapped
 * stop position. A live character that is moving, and is not the main player, is snapped to the
 * server's x and z, keeps its current height, and has its movement stopped.
 */
using System;
using Games.GlobeDefine;
using Lidgren.Network;
using Games.Events;
using Shark;
using Games.LogicObj;
using UnityEngine;

public class GCStop
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_STOP receiveMsg = msg as GC_STOP;
		if (receiveMsg == null)
		{
			return;
		}
		
		Vector3 pos = new Vector3(receiveMsg.posx, 0, receiveMsg.posz);
		
		pos = Games.Scene.ActiveScene.GetTerrainPosition(pos);
		Obj_Character obj = Singleton<ObjManager>.GetInstance().FindObjCharacterInScene(receiveMsg.serverid);
		
		if (null == obj)
		{
			Obj_Init_Data initData = Singleton<ObjManager>.GetInstance().GetInitDataFromShowingNpc(receiveMsg.serverid);
			if (initData != null)
			{
				initData.m_bIsMoving = false;
				initData.m_fX = pos.x;
				initData.m_fY = pos.y;
				initData.m_fZ = pos.z;
			}
			return;
		}
		if (obj.BindParent > 0 && Singleton<ObjManager>.Instance.FindObjCharacterInScene(obj.BindParent) != null)
		{
			return;
		}
		if (obj.IsDie())
		{
			return;
		}
		if (obj is Obj_OtherPlayer && (obj as Obj_OtherPlayer).IsFlying)
		{
			return;
		}
		float dis = MyUtility.GetDistance2D(pos, obj.ObjTransform.position);
		if (obj.IsMoving && !(obj is Obj_MainPlayer))
		{
			// Height comes from the object's current position, not from the terrain height
			// computed into pos.y above.
			obj.Position = new UnityEngine.Vector3(pos.x, obj.Position.y, pos.z);
			obj.StopMove(false);
		}
	}
}
