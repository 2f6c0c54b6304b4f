/*
 * On a reward claim reply, fires ET_FreshFuLiDataList without reading any field of the message.
 * The cast serves only to check the message type.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_ReceiveFuLiDaTingReward_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReceiveFuLiDaTingReward dataMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReceiveFuLiDaTingReward;
            if (dataMsg == null) return;
            CEventManager.Instance.FireEvent(EEventType.ET_FreshFuLiDataList);
        }
    }
}
