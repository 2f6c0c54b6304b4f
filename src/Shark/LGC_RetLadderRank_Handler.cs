/*
 * Fires two typed events from a rank reply, the completed season count first and the rank list
 * second. Listeners of the rank list can therefore already have the season count.
 */
namespace Shark
{
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;
    using System.Collections.Generic;

    public class LGC_RetLadderRank_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {

            LGC_RetLadderRank sendRankMsg = msg as LGC_RetLadderRank;
           
            if (sendRankMsg == null)
            {
                return;
            }

            CEventManager.Instance.FireEvent<int>(EEventType.Event_CompletedSessionNum, sendRankMsg.CompletedSeasonNum);
            CEventManager.Instance.FireEvent<List<LadderPlayerUnit>>(EEventType.Event_ReceiveRank, sendRankMsg.Rank);
        }
    }
}
