/*
 * Applies a server move order to a character, with the target's x and z snapped to terrain height.
 * A character not yet in the scene but held in the showing list has its init data marked as moving
 * toward the target, to be used when it is created. Some characters ignore the order: those bound
 * to a parent present in the scene, dead ones, and flying other players. The main player is never
 * sent MoveTo here.
 */
using System;
using Games.GlobeDefine;
using Lidgren.Network;
using Games.Events;
using Shark;
using Games.LogicObj;
using UnityEngine;

public class GCMove
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_MOVE receiveMsg = msg as GC_MOVE;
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
				initData.m_bIsMoving = true;
				initData.m_TargetMovePos = pos;
			}
			return;
		}
		// A bound character is skipped only while its parent is found in the scene; if the parent
		// id is set but that parent is gone, the move goes ahead.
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
		Vector3 curPos = new Vector3(receiveMsg.curx, 0, receiveMsg.curz);
		curPos = Games.Scene.ActiveScene.GetTerrainPosition(curPos);
		
		
        // A light-state character starts the teleport move and still reaches the ordinary MoveTo
        // below, unless it is the main player.
        if (obj.IsLightState)
        {
            //如果当前是光灵模式，设置移动
            obj.BeginTeleMoveInLight(pos);
        }
		obj.IsMoveToNoFaceTo = false;
        if (!(obj is Obj_MainPlayer))
            obj.MoveTo(pos, null, receiveMsg.stoprange);
	}
}
