/*
 * Removes the entry whose Id matches the reply from the cached list whether or not the purchase
 * succeeded. RefreshBorderalTime fires with that Id only when Result is 0.
 */
using Shark;


public class GC_BuyJingXiXianGou_RetHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyJingXiXianGou_Ret gC_BuyJingXiXianGou_Ret;
		if ((gC_BuyJingXiXianGou_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyJingXiXianGou_Ret)) == null)
			return;

		var list = GameManager.gameManager.PlayerDataPool.JingXiXianGouData;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].Id == gC_BuyJingXiXianGou_Ret.Id)
			{
				// RemoveAt followed by break removes only the first matching entry.
				list.RemoveAt(i);
				break;
			}

		}
		if (gC_BuyJingXiXianGou_Ret.Result == 0)
		{
            CEventManager.Instance.FireEvent(EEventType.RefreshBorderalTime, gC_BuyJingXiXianGou_Ret.Id);
		}
	}
}
