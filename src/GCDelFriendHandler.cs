/*
 * Handles a friend-removal message by showing tip 2728 and then having the friend manager drop the
 * given guid; other message types are ignored.
 */
using System;
using Shark;
using UnityEngine;
public class GCDelFriendHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		GC_DispatchEventList.GC_DelFriend _msg = msg as GC_DispatchEventList.GC_DelFriend;
		if(_msg == null)
		{
			return;
		}
		MessageTipManager.ShowTips(2728);
		GameManager.gameManager.FriendManager.DelFriendResponse(_msg.Guid);
	}
}
