/*
 * Passes the item id list and the item count list from the reply, in that order, through
 * UpdateXianShiQiangGou. Nothing is stored here.
 */
using Shark;

public class GC_XianShiQiangGou_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XianShiQiangGou_Ret gC_XianShiQiangGou_Ret;
		if ((gC_XianShiQiangGou_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XianShiQiangGou_Ret)) != null)
        {
            CEventManager.Instance.FireEvent(EEventType.UpdateXianShiQiangGou, gC_XianShiQiangGou_Ret.ItemIdList, gC_XianShiQiangGou_Ret.ItemCountList);
		}
	}
}
