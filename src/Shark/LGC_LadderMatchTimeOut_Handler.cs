/*
 * On a match timeout, clears the matching flag, shows tip 71018 and fires
 * Event_LaddermatchTimeOut. The flag cleared here is the one the HeartBeated case of
 * GC_LadderMatch_Ret_Handler sets.
 */
namespace Shark
{
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class LGC_LadderMatchTimeOut_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            LGC_LadderMatchTimeOut recvMsg = msg as LGC_LadderMatchTimeOut;

            if (recvMsg == null)
            {
                return;
            }

            GameManager.gameManager.IsLadderMatch = false;
            MessageTipManager.ShowTips(71018);

            CEventManager.Instance.FireEvent(EEventType.Event_LaddermatchTimeOut);       
        }
    }
}
