/*
 * Lets PlayerDataPool.FillWorldCupData absorb the whole reply first, then fires UpdateCupActivity
 * so that listeners read the filled data.
 */
using Shark;


public class GC_WorldCupData_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupData_Ret gC_WorldCupData_Ret;
		if ((gC_WorldCupData_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupData_Ret)) == null)
			return;
		GameManager.gameManager.PlayerDataPool.FillWorldCupData(gC_WorldCupData_Ret);
		CEventManager.Instance.FireEvent(EEventType.UpdateCupActivity);
	}
}
