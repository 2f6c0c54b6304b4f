/*
 * Reacts to ladder match status messages by switching on OptType. It keeps the matching flag,
 * answers a success notice back to the server, schedules round UI and timers, forwards HP and
 * readiness through events, and after overtime asks the server for ladder data again. Two
 * coroutines delay work: one fires the bottom-right button update when round one starts, and the
 * other sends the data request two seconds after overtime.
 */
namespace Shark
{
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;
    using UnityEngine;

    public class GC_LadderMatch_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_LadderMatch_Ret msgData = msg as GC_LadderMatch_Ret;
            if (msgData == null)
            {
                return;
            }
            switch (msgData.OptType)
            {
                case (int)ELadderMatchOptType.HeartBeated:
                    // Only this case sets IsLadderMatch true; LGC_LadderMatchComplete_Handler and
                    // LGC_LadderMatchTimeOut_Handler clear it.
                    GameManager.gameManager.IsLadderMatch = true;
                    break;
                 case (int)ELadderMatchOptType.Success:
                    {
                        CG_LadderMatch_Ask sendMatchAsk = new CG_LadderMatch_Ask();
                        // The reply reuses the Success opt type and carries back the GuestSession
                        // taken from this message; no other field is set.
                        sendMatchAsk.OptType = (int)ELadderMatchOptType.Success;
                        sendMatchAsk.GuestSession = msgData.GuestSession;
                        NetworkSystem.Instance.SendMessage(sendMatchAsk);
                    }
                    break;
                case (int)ELadderMatchOptType.Start:
                    {
                        CEventManager.Instance.FireEvent(EEventType.Event_LadderMatchDialogHide);
                        // The time difference is cast to int and then divided by 1000 with integer
                        // division, so 5500 becomes 5 and any fraction of a second is dropped. A
                        // StartTime that has already passed gives zero or a negative count.
                        int nTime = (int)(msgData.StartTime - ServerTimeHelper.CurServerTime) / 1000;
                        // Only round 1 schedules the delayed update, always with index 1 and that
                        // round's RoundEndTime; later rounds schedule nothing here.
                        if (msgData.Round == 1)
                        {
                            StartCoroutineManager.inst.StartCoroutine(StartUpdateBottomRightBtn(1,msgData.RoundEndTime, nTime)); 
                        }
                        
                        UIManager.ShowUI(UIInfo.LadderRoundStart_1, (bSync, vParam) =>
                        {
                            CEventManager.Instance.FireEvent(EEventType.Event_RedRoundTime, nTime, "");
                           
                        });
                    }
                    break;
                case (int)ELadderMatchOptType.RoundTime:
                    {
                        CEventManager.Instance.FireEvent(EEventType.Event_UpdateBottomRightBtn, msgData.Round, msgData.RoundEndTime);
                    }
                    break;
                case (int)ELadderMatchOptType.PlayerHP:
                    {
                        CEventManager.Instance.FireEvent(EEventType.Event_PropUpdate,-1, msgData.CurHp, msgData.HpMax);
                    }
                    break;
                case (int)ELadderMatchOptType.OtherReady:
                    {
                        CEventManager.Instance.FireEvent(EEventType.Event_GetTargetReady, msgData.StartTime);
                    }
                    break;
                case (int)ELadderMatchOptType.OtherCancel:
                    {
                        CEventManager.Instance.FireEvent(EEventType.Event_LadderMatchDialogHide);
                    }
                    break;
                case (int)ELadderMatchOptType.Finish:
                    {
                        UIManager.ShowUI(UIInfo.LadderOver, (bSync, vParam) =>
                        {

                            // Builds a GC_CopySceneEnd locally with IsSuccess true and
                            // CopySceneParam 1. Once the LadderOver window is shown, it fires that
                            // object as Event_CopySceneEnd, so copy-scene-end listeners run
                            // without such a message arriving from the network.
                            GC_CopySceneEnd recvMsg = new GC_CopySceneEnd();
                            recvMsg.IsSuccess = true;
                            recvMsg.CopySceneParam = 1;
                            CEventManager.Instance.FireEvent<GC_CopySceneEnd>(EEventType.Event_CopySceneEnd, recvMsg);
                    });
                    
                    break;
                    }
                case (int)ELadderMatchOptType.OverTime:
                    {
                        StartCoroutineManager.inst.StartCoroutine(AfterLadderEnd());
                    }
                    break;
                case (int)ELadderMatchOptType.ShowRoundResult:
                    // ShowRoundResult is accepted but does nothing here. OptType values not listed
                    // fall through the switch with no effect.
                    break;
            }
            
        }
        /// <summary>
        /// Waits fTime seconds, the nTime computed in the Start case, then fires the same event the
        /// RoundTime case fires, with the given index and end time. With a zero or negative time
        /// the event fires almost at once.
        /// </summary>
        static System.Collections.IEnumerator StartUpdateBottomRightBtn(int nIndex,long lEndTime, float fTime)
        {
            yield return new WaitForSeconds(fTime);
            CEventManager.Instance.FireEvent(EEventType.Event_UpdateBottomRightBtn, nIndex, lEndTime);
        }
        /// <summary>
        /// Waits two seconds, then sends a request for ladder data of type Other; nothing here
        /// waits for a reply.
        /// </summary>
        static System.Collections.IEnumerator AfterLadderEnd()
        {
            yield return new WaitForSeconds(2);

            CG_LadderData setMsg = new CG_LadderData();
            setMsg.LadderType = (int)ELadderDataType.Other;
            NetworkSystem.Instance.SendMessage(setMsg);

        }
    }
}
