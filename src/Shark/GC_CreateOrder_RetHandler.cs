/*
 * Passes the order id from a create-order reply to the billing manager's BillingCallBack, with
 * fixed second and third arguments. Messages of other types are ignored.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_CreateOrder_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_CreateOrder_Ret _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CreateOrder_Ret;
            if (_msg == null) return;

            Singleton<BillingManager>.Instance.BillingCallBack(_msg.OrderId, 0, "");
        }
    }
}
