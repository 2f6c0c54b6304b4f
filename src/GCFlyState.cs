/*
 * Turns another player's flying on or off as the server reports. The player is found by server id
 * and skipped when missing, dead, or bound to a parent still present in the scene. Non-preview
 * players are first snapped to the sent position and facing, so the fly-mode change starts from
 * the server's location.
 */
using System;
using Shark;
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;
using ixlavo.hotfix;
public class GCFlyState
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
		//玩家打开、关闭飞行
		GC_FLYSTATE _msg = msg as GC_FLYSTATE;
		if (_msg == null)
		{
			return;
		}
		Obj_OtherPlayer otherPlayer = Singleton<ObjManager>.GetInstance().FindObjCharacterInScene(_msg.serverid) as Obj_OtherPlayer;
		if (otherPlayer == null)
		{
			return;
		}
		if (otherPlayer.IsDie())
		{
			return;
		}
		if (otherPlayer.BindParent > 0)
		{
			if (Singleton<ObjManager>.Instance.FindObjCharacterInScene(otherPlayer.BindParent) != null)
			{
				return;
			}
		}
		// Appearance-preview objects still get the fly-mode change but keep their own position and
		// facing.
		if(otherPlayer.ObjType != GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_APPEARANCE_PREVIEW)
		{
			otherPlayer.SyncPos = new Vector3(_msg.posX, _msg.posY, _msg.posZ);
			otherPlayer.ObjTransform.position = new Vector3(_msg.posX, _msg.posY, _msg.posZ);
			Vector3 fwd = new Vector3(_msg.faceX, _msg.faceY, _msg.faceZ);
			// A zero face vector has no direction to turn to, so the current facing is kept.
			if (!Vector3.zero.Equals(fwd))
			{
				otherPlayer.ObjTransform.forward = new Vector3(_msg.faceX, _msg.faceY, _msg.faceZ);
			}
		}
		otherPlayer.ChangeFlyModeResponse(_msg.isFly);
    }
}
