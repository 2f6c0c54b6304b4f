/*
 * Stores the ladder data a server message carries, refreshes the ladder red point and fires
 * Event_LadderInfoUpdate, then takes a further step chosen by LadderType.
 */
namespace Shark
{
    using global::Games;
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;
    using UnityEngine;

    public class GC_LadderData_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_LadderData msgData = msg as GC_LadderData;
            if (msgData == null)
            {
                return;
            }

            // Stored before the red-point check and the events, so all of them read this message's
            // data.
            GameManager.gameManager.PlayerDataPool.LadderData = msgData.Data;

            GameManager.gameManager.UpAndRedPointManager.CheckLadderRedPoint();
            
            CEventManager.Instance.FireEvent(EEventType.Event_LadderInfoUpdate);
            // Other opens the ladder window and closes tip UIs, while FinalRank and MyData only
            // fire their events. Any other type stops after the common steps.
            switch (msgData.LadderType)
            {
                case (int)ELadderDataType.Other:
                    {
                        UIManager.ShowUI(UIInfo.LadderWindow, (bSync, vParam) =>
                        {
                            // Runs from the ShowUI callback, so the cache entry is added once the
                            // window has been shown.
                            UIManager.AddCacheUIInfo(0);

                        });
                        UIManager.CloseAllTipUI();
                    }
                    break;
                case (int)ELadderDataType.FinalRank:
                    {
                        CEventManager.Instance.FireEvent(EEventType.Event_SearchFinalResult);
                    }
                    break;
                case (int)ELadderDataType.MyData:
                    {
                        CEventManager.Instance.FireEvent(EEventType.Event_ReceiveMyReult);
                    }
                    break;
            }

        }
    }
}
