/*
 * Removes an ended buff from the client's impact list, then fires the events that refresh the buff
 * descriptions and dependent UI state.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
using Games.ImpactModle;
namespace Shark
{ 
    public class GC_Buff_End_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Buff_End _msg = msg as GC_DispatchEventList.GC_Buff_End;
            if (_msg == null) return;
            List<ClientImpactInfo> _clientImpactInfoList = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;
            for (int i = 0; i < _clientImpactInfoList.Count; i++)
            {
                // Each removal fires ET_OnEndBuff once. If no entry matches, the list is unchanged
                // and only the two events after the loop fire, since they run whether or not
                // anything was removed.
                if (_clientImpactInfoList[i].ImpactId == _msg.impactId)
                {
                    _clientImpactInfoList.RemoveAt(i);
                    CEventManager.Instance.FireEvent(EEventType.ET_OnEndBuff);
                }
            }
            CEventManager.Instance.FireEvent(EEventType.ET_RefreshBuffDescState);
            CEventManager.Instance.FireEvent(EEventType.ET_OnHandleSomeUiState);
        }
    }
}
