/*
 * Any match change sets WorldCupHotGameRedPoint and fires RefreshRedPoint with id 1010 and true.
 * None of the message's fields are read.
 */
using Shark;

public class GC_WorldCupMatchChange_Handler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupMatchChange gC_WorldCupMatchChange;
		if ((gC_WorldCupMatchChange = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupMatchChange)) == null)
			return;
		GameManager.gameManager.PlayerDataPool.WorldCupHotGameRedPoint = true;
		CEventManager.Instance.FireEvent<int, bool>(EEventType.RefreshRedPoint, 1010, true);
	}
}
