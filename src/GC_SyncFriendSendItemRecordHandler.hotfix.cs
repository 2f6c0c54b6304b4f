/*
 * Hands the send item record from a friend sync message to the friend manager, and ignores
 * messages of any other type.
 */
using Lidgren.Network;
using Shark;

public class GC_SyncFriendSendItemRecordHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFriendSendItemRecord gC_SyncFriendSendItemRecord = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFriendSendItemRecord;
		if (gC_SyncFriendSendItemRecord != null)
		{
			GameManager.gameManager.FriendManager.SyncSendItemRecord(gC_SyncFriendSendItemRecord.Record);
		}
	}
}
