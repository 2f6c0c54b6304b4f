/*
 * Forwards the result code of a shop refresh reply to NETMSG_SHOP_REFRESH_SERVER_RETURN listeners
 * without touching stored shop data.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;

	public class GC_ShopRefresh_RetHandler
	{
	    public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_ShopRefresh_Ret re = msg as GC_DispatchEventList.GC_ShopRefresh_Ret;
            if (null == re)
                return;
            CEventManager.Instance.FireEvent<int>(EEventType.NETMSG_SHOP_REFRESH_SERVER_RETURN, re.Result);
        }
	}
