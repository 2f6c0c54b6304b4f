/*
 * Replaces the cached shop data and item-use list with the lists from the reply instead of merging
 * them, then fires UpdateCupShop after both are set.
 */
using Shark;


public class GC_WorldCupShopData_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupShopData_Ret gC_WorldCupShopData_Ret;
		if ((gC_WorldCupShopData_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupShopData_Ret)) == null)
			return;

		GameManager.gameManager.PlayerDataPool.WorldCupShopData = gC_WorldCupShopData_Ret.WorldCupShopData;
		GameManager.gameManager.PlayerDataPool.WorldCupItemUseList = gC_WorldCupShopData_Ret.WorldCupItemUseList;
		CEventManager.Instance.FireEvent(EEventType.UpdateCupShop);
	}
}
