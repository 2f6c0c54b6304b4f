/*
 * Hands a single updated friend unit from the server to the friend manager, and ignores any
 * message that is not that type.
 */
using Lidgren.Network;
using Shark;

public class GCUpdateFriendUnitHandler
{
	public static void Execute(object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_UpdateFriendUnit gC_UpdateFriendUnit = msg as GC_DispatchEventList.GC_UpdateFriendUnit;
		if (gC_UpdateFriendUnit != null)
		{
			GameManager.gameManager.FriendManager.UpdateFriendUnitResponse(gC_UpdateFriendUnit.FriendUnit);
		}
	}
}
