/*
 * Ends the matching state when the server reports a complete ladder match and fills the match data
 * from the message. It then fires Event_LadderMatchSuccess so listeners read the filled data.
 */
namespace Shark
{
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class LGC_LadderMatchComplete_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            LGC_LadderMatchComplete msgData = msg as LGC_LadderMatchComplete;
            if (msgData == null)
            {
                return;
            }
            GameManager.gameManager.IsLadderMatch = false;

            GameManager.gameManager.PlayerDataPool.FillLadderMatchData(msgData);

           CEventManager.Instance.FireEvent(EEventType.Event_LadderMatchSuccess);            
        }
    }
}
