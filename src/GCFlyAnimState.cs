/*
 * Applies a server-sent fancy animation id to another player found by server id. The update is
 * dropped when the object is missing, is not an Obj_OtherPlayer, is an appearance preview, or is
 * dead.
 */
using Shark;
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;
using ixlavo.hotfix;
public class GCFlyAnimState
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		GC_FLYANIMSTATE _msg = msg as GC_FLYANIMSTATE;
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
		otherPlayer.SetFancyAnimState(_msg.animId);
	}
}
