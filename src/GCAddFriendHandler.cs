/*
 * Casts an incoming message to the add-friend type and, when the cast succeeds, passes its friend
 * unit to the friend manager.
 */
using Shark;
using UnityEngine;
public class GCAddFriendHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
		GC_DispatchEventList.GC_AddFriend _msg = msg as GC_DispatchEventList.GC_AddFriend;
		if (_msg == null)
		{
			return;
		}
		GameManager.gameManager.FriendManager.AddFriendResponse(_msg.FriendUnit);
    }
}
