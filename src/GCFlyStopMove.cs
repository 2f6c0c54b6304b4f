/*
 * Stops another player's flight at a server-given spot. The player is found by server id and
 * skipped when missing, an appearance preview, dead, or bound to a present parent. The position is
 * set on the transform, and the facing is stored in SynFace before StopFly runs, so StopFly sees
 * both.
 */
using Shark;
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;
using ixlavo.hotfix;
public class GCFlyStopMove
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
		GC_FLYSTOPMOVE _msg = msg as GC_FLYSTOPMOVE;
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
		if (otherPlayer.BindParent > 0)
		{
			if (Singleton<ObjManager>.Instance.FindObjCharacterInScene(otherPlayer.BindParent) != null)
			{
				return;
			}
		}
		otherPlayer.ObjTransform.position = new Vector3(_msg.posX, _msg.posY, _msg.posZ);
		otherPlayer.SynFace = new Vector3(_msg.faceX, _msg.faceY, _msg.faceZ);
		otherPlayer.StopFly();
    }
}
