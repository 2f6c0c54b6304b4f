/*
 * Relays a shop purchase reply as BuyCupShopItemResult with the item Id and Count. Nothing is
 * stored, and messages of any other type have no effect.
 */
using Shark;

public class GC_BuyWorldCupShopItem_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyWorldCupShopItem_Ret gC_BuyWorldCupShopItem_Ret;
		if ((gC_BuyWorldCupShopItem_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyWorldCupShopItem_Ret)) == null)
			return;

		CEventManager.Instance.FireEvent(EEventType.BuyCupShopItemResult, gC_BuyWorldCupShopItem_Ret.Id, gC_BuyWorldCupShopItem_Ret.Count);
	}
}
