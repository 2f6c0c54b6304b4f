/*
 * Forwards the card-purchase reply unchanged to BackCardPurchase listeners, so all handling of the
 * result happens in whatever subscribes to that event.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;

// 便携充值购买点卡返回
public class GC_BuyCardPacket_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCardPacket_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCardPacket_Ret;

        if (re == null)
            return;
		CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCardPacket_Ret>( EEventType.BackCardPurchase, re );
    }
    
}
