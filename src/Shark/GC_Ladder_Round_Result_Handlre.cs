/*
 * Appends a ladder round result to the match data, then fires Event_LadderMatchRoundResult and
 * opens the round result window. Storing first lets both of them see the new result.
 */
namespace Shark
{
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class GC_Ladder_Round_Result_Handlre
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_Ladder_Round_Result recvMsg = msg as GC_Ladder_Round_Result;

            if (recvMsg == null)
            {
                return;
            }
            GameManager.gameManager.PlayerDataPool.LadderMatchData.AddLadderRoundResult(recvMsg.result);
            CEventManager.Instance.FireEvent(EEventType.Event_LadderMatchRoundResult);

            UIManager.ShowUI(UIInfo.LadderRoundResult, null);  
        }
    }
}
