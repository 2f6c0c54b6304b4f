/*
 * Passes a friend list update from the server, with its type and units, to the friend manager;
 * messages of any other type are ignored.
 */
using Lidgren.Network;
using Shark;

public class GCUpdateFriendListHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_UpdateFriendList gC_UpdateFriendList = msg as GC_DispatchEventList.GC_UpdateFriendList;
		if (gC_UpdateFriendList != null)
		{
			GameManager.gameManager.FriendManager.UpdateFriendListResponse(gC_UpdateFriendList.type, gC_UpdateFriendList.FriendUnits);
		}
	}
}
