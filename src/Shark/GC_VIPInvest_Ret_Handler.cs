/*
 * Stores a VIP investment reply in the player data pool, fires an event picked by OptType, and
 * then fires ZhanLiKuangReDianUpdate whatever the type is.
 */
using Games.LogicObj;
using Games;
using Games.Item;
using Games.Events;
using Lidgren.Network;
using Games.GlobeDefine;
namespace Shark
{
    /// <summary>
    /// VIP投资返回
    /// </summary>
    public class GC_VIPInvest_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            var rsp = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_VIPInvest_Ret;
            if (null == rsp)
                return;
            // The data is updated before any event fires, so listeners read the new state.
            GameManager.gameManager.PlayerDataPool.UpdateVIPInvestData(rsp);

            // OptType 0 fires VIPInvestInfoChange and 1 fires VIPRecvLingQuState; 2 and any other
            // value fire nothing extra.
            switch (rsp.OptType)
            {
                case 0://VIP
                    CEventManager.Instance.FireEvent(EEventType.VIPInvestInfoChange);
                    break;
                case 1:
                    CEventManager.Instance.FireEvent(EEventType.VIPRecvLingQuState);
                    break;
                case 2:
                    break;
                default:
                    break;
            }

            CEventManager.Instance.FireEvent(EEventType.ZhanLiKuangReDianUpdate);
        }
    }
}
