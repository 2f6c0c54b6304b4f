/*
 * Routes four server replies to the client. Each handler casts the incoming message to its own
 * nested reply type and then acts on it. Three of them raise a matching CEventManager event for
 * listeners. The timeout handler instead closes a UI and shows a tip message.
 */
using System;
using System.Linq;
using Lidgren.Network;

namespace Shark
{
    public class GC_YingYanLevelStart_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanLevelStart_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanLevelStart_Ret;
            // The as cast yields null for any other message type or for a null msg, so a
            // mismatched message is ignored silently instead of throwing.
            if (ret == null) return;
            CEventManager.Instance.FireEvent(EEventType.EventID_YingYanLevelStart_Ret);
        }
    }

    public class GC_YingYanLevelEnd_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanLevelEnd_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanLevelEnd_Ret;
            if (ret == null) return;
            // Listeners receive the payload in this argument order: Count, then Exp, then Money.
            CEventManager.Instance.FireEvent(EEventType.EventID_YingYanLevelEnd_Ret,ret.Count, ret.Exp, ret.Money);
        }
    }
    public class GC_YingYanGetReward_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanGetReward_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanGetReward_Ret;
            if (ret == null) return;
            CEventManager.Instance.FireEvent(EEventType.EventID_YingYanGetReward_Ret);
        }
    }
    public class GC_YingYanTimeOutHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanTimeOut ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanTimeOut;
            if (ret == null) return;
            // The UI is closed before the tip is shown.
            UIManager.CloseUI(222, true, false, null);
            MessageTipManager.ShowTips(91014);
        }
    }
}
