/*
 * Forwards a friend's guid and online flag to the friend manager so the friend's shown online
 * state is updated.
 */
using System;
using Shark;
using UnityEngine;
public class GCFriendOfflineHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_FriendOffline _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_FriendOffline;
		if (_msg == null)
		{
			return;
		}
		GameManager.gameManager.FriendManager.UpdateFriendOnlineState(_msg.Guid,_msg.IsOnline);
    }
}
