/*
 * Looks up the backpack item by the GuidId in the message and marks it through
 * SetIsConsumption(true). Nothing else is changed, and no event fires.
 */
using Shark;


public class GC_CheckConsumptionItemHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CheckConsumptionItem gC_CheckConsumptionItem;
		if ((gC_CheckConsumptionItem = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_CheckConsumptionItem)) != null)
        {
            Games.Item.CItemContainer backPack = GameManager.gameManager.PlayerDataPool.BackPack;
            Games.Item.CItem itemByGuid = backPack.GetItemByGuid(gC_CheckConsumptionItem.GuidId);
            itemByGuid.SetIsConsumption(true);
		}
	}
}
