/*
 * Passes the search type and the matching units from a friend search reply to the friend manager.
 */
using Lidgren.Network;
using Shark;

public class GC_SearchFriendRetHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret gC_SearchFriend_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret;
		if (gC_SearchFriend_Ret != null)
		{
			GameManager.gameManager.FriendManager.SearchFriendRet(gC_SearchFriend_Ret.SearchType, gC_SearchFriend_Ret.SearchUnits);
		}
	}
}
