/*
 * Copies a flying-movement update from the server onto another player found by server id, then
 * starts its fly move. The player is skipped when missing, an appearance preview, dead, or bound
 * to a parent still in the scene. Direction, sync position, speed and delay are all set before
 * FlyMove runs.
 */
using Shark;
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;
using ixlavo.hotfix;

public class GCFlyMove
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
        GC_FLYMOVE _msg = msg as GC_FLYMOVE;
		if (_msg == null)
		{
			return;
		}
		Obj_OtherPlayer otherPlayer = Singleton<ObjManager>.GetInstance().FindObjCharacterInScene(_msg.serverid) as Obj_OtherPlayer;
		if (otherPlayer == null)
		{
			return;
		}
		if (otherPlayer.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_APPEARANCE_PREVIEW)
		{
			return;
		}
		if (otherPlayer.IsDie())
		{
			return;
		}
		// A bound player whose parent can no longer be found falls through and moves on its own.
		if (otherPlayer.BindParent > 0)
		{
			if (Singleton<ObjManager>.Instance.FindObjCharacterInScene(otherPlayer.BindParent) != null)
			{
				return;
			}
		}
        // The horizontal direction changes only when isFaceTo is set; otherwise the previous
        // OptHorDir is kept.
        if (_msg.isFaceTo)
		{
			otherPlayer.OptHorDir = new Vector3(_msg.horDirX, _msg.horDirY, _msg.horDirZ);
		}
		otherPlayer.OptVertDir = new Vector3(_msg.vertDirX, _msg.vertDirY, _msg.vertDirZ);
		otherPlayer.SyncPos = new Vector3(_msg.posx, _msg.posy, _msg.posz);
		otherPlayer.OptSpeed = _msg.speed;
		otherPlayer.DelayTime = 0;
		otherPlayer.FlyMove(_msg.animId, _msg.isFaceTo);
	}
}
