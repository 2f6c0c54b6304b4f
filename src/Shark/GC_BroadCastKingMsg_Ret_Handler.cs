/*
 * Records a broadcast king message in the chat manager. It then fires one event to set up the
 * ranking list and another carrying the king's guid and the message text.
 */
using UnityEngine; 
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_BroadCastKingMsg_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_BroadCastKingMsg_Ret kingMsgRetMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BroadCastKingMsg_Ret;
            if (kingMsgRetMsg == null) return;
            GameManager.gameManager.ChatManager.UpdateKingMessage(kingMsgRetMsg.TargetKingGuid,kingMsgRetMsg.Message);
            CEventManager.Instance.FireEvent(EEventType.ET_OnInitRankingList);

            // This passes the inner Message text, not the whole Message object stored above, along
            // with the target king guid.
            CEventManager.Instance.FireEvent<long,string>(EEventType.ET_SendKingMessge, kingMsgRetMsg.TargetKingGuid, kingMsgRetMsg.Message.Message);
        }
    }
}
