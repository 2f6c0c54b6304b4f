/*
 * Passes a payment verify reply's Result, ProductId and OrderId, in that order, to the billing
 * manager's RemovePaymentRecord. Replies of other types are ignored.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_PaymentVerify_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_PaymentVerify_Ret _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_PaymentVerify_Ret;
            if (_msg == null) return;

            Singleton<BillingManager>.Instance.RemovePaymentRecord(_msg.Result, _msg.ProductId, _msg.OrderId);
        }
    }
}
