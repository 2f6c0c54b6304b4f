/*
 * Turns a memory challenge reply's OptType into an event or a UI action. After the switch it
 * always rechecks the memory challenge red point.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_MemoryChallenge_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_MemoryChallenge_Ret retMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MemoryChallenge_Ret;
            if (retMsg == null) return;
            // OptType 2 and values above 4 have no case, so such replies only trigger the red
            // point check.
            switch (retMsg.OptType)
            {
                case 0:
                    CEventManager.Instance.FireEvent(EEventType.ET_MemoryChallengeOpen);
                    break;
                case 1:
                    CEventManager.Instance.FireEvent(EEventType.ET_MemoryChallengeAccept);
                    break;
                case 3:
                    CEventManager.Instance.FireEvent(EEventType.ET_MemoryChallengeChengfang);
                    break;
                case 4:

                    // Type 4 closes the result UI before showing its tip.
                    UIManager.CloseUI(UIInfo.MemoryChallengeResultUI);

                    MessageTipManager.ShowTips(1669072);

                    break;
                default :
                    break;
            }

            //刷新红点
            GameManager.gameManager.UpAndRedPointManager.CheckMemoryChallengeRedPoint();
        }
    }
}
