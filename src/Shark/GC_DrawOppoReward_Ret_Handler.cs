/*
 * Turns a draw-reward result message into an OPPO_DrawReward event, casting the reward type and
 * result integers to their enums and passing false as the first argument.
 */
using Lidgren.Network;
using Games.Item;
using Games.LogicObj;
using Games.Events;
using Games;

namespace Shark
{
    public class GC_DrawOppoReward_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            var drawRsp = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DrawOppoReward_Ret;
            if (drawRsp == null)
                return;

            CEventManager.Instance.FireEvent(EEventType.OPPO_DrawReward, false, (EOppoRewardType)drawRsp.RewardType, (EOppoRetType)drawRsp.Result);
        }
    }
}
