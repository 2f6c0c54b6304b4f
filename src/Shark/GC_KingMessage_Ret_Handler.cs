/*
 * Sets up the chat manager's king messages from the full list in the reply. Once the data is in
 * place, it fires the ranking list setup event and then the ranking message update event.
 */
using UnityEngine; 
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_KingMessage_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_KingMessage_Ret kingMsgMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_KingMessage_Ret;
            if (kingMsgMsg == null) return;
            GameManager.gameManager.ChatManager.InitKingMessage(kingMsgMsg.KingMsgList);
            CEventManager.Instance.FireEvent(EEventType.ET_OnInitRankingList);
            CEventManager.Instance.FireEvent(EEventType.ET_UpdateRanknigMessage);
        }
    }
}
