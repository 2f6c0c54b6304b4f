/*
 * Ignores the investment reply's contents and only fires StarMarket_LQInvest once the message
 * casts to the expected type; a failed cast fires nothing.
 */
using Games.LogicObj;
using Games;
using Games.Item;
using Games.Events;
using Lidgren.Network;
using Games.GlobeDefine;
namespace Shark
{
    public class GC_YuanBaoInvest_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            var rsp = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_YuanBaoInvest_Ret;
            if (null == rsp)
                return;

            CEventManager.Instance.FireEvent(EEventType.StarMarket_LQInvest);
        }
    }
}
