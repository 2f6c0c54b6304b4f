/*
 * Hands the friend list from a sync message to the friend manager.
 */
using Shark;
public class GCSyncFriendsHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		GC_DispatchEventList.GC_SyncFriends _msg = msg as GC_DispatchEventList.GC_SyncFriends;
		if (_msg == null)
		{
			return;
		}
		GameManager.gameManager.FriendManager.SyncFriendsResponse(_msg.Friends);
	}
}
