/*
 * Handles a server delete for one object by server id. An object found in the scene takes one of
 * two routes. A pickable drop item deletes itself and the handler stops there. Every other object,
 * including another player, gets the main player's selection board hidden for that id before the
 * object manager removes it. A departing other player also has its bound children detached first,
 * and fires an event with false if it is the focused player. An id not in the scene is dropped
 * from the showing list instead.
 */
using System;
using Games.GlobeDefine;
using Lidgren.Network;
using Games.Events;
using Shark;
using Games.LogicObj;

public class GCDeleteObj
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_DELETE_OBJ receiveMsg = msg as GC_DELETE_OBJ;
		if (receiveMsg == null)
		{
			return;
		}
		
		if (Singleton<ObjManager>.GetInstance().IsObjExist(receiveMsg.serverId))
		{
            Obj obj = Singleton<ObjManager>.GetInstance().FindObjInScene(receiveMsg.serverId);
            if (obj.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_DROPITEM)
            {
                var dropItemObj = obj as Obj_DropItem;
                if (dropItemObj != null)
                {
                    // A drop item that cannot be picked falls through to the general removal below
                    // rather than deleting itself.
                    if (dropItemObj.IsCanPick)
                    {
                        dropItemObj.CanDelete = true;
                        dropItemObj.Delete();
                        return;
                    }
                }
            }

			if (obj.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_OTHERPLAYER)
            {
                var otherPlayerObj = obj as Obj_OtherPlayer;
                if (otherPlayerObj != null)
                {
                    otherPlayerObj.UnBindChildren();

                    // The event is fired only when a focused player exists and it is this very
                    // object.
                    if (GameManager.gameManager.PlayerDataPool.FocusOtherPlayer != null
                        && otherPlayerObj == GameManager.gameManager.PlayerDataPool.FocusOtherPlayer)
						CEventManager.Instance.FireEvent<bool>(EEventType.FireOtherPlayer_Booth, false);
                }
            }
			// Runs before removal so the selection board is hidden, and the target's name board
			// closed, while the removed object is still whole.
			Singleton<ObjManager>.GetInstance().MainPlayer.HideSelectedTargetBoardWhenTargetDead(receiveMsg.serverId);
			Singleton<ObjManager>.GetInstance().RemoveObj(receiveMsg.serverId);
		}
		else
		{
			// The showing list is the only other place this handler looks for the id.
			Singleton<ObjManager>.GetInstance().RemoveObjInShowingList(receiveMsg.serverId);
		}
	}
}
