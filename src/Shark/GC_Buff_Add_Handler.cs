/*
 * Adds or refreshes a buff in the client's impact list when the server reports one. A few impact
 * ids are routed elsewhere and return early without touching the list: one plays a story, and a
 * set of charge skill ids fire the impact's end time. Otherwise the matching ClientImpactInfo
 * entry in the player data pool is overwritten, or a new one is appended. Three UI refresh events
 * then fire after the shared list has changed.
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
    public class GC_Buff_Add_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_Buff_Add _msg = msg as GC_DispatchEventList.GC_Buff_Add;
            if (_msg == null) return;

            if(_msg.ImpactId == 9978)
            {
                //影阎冰窖的boss的技能
               Singleton<StoryManager>.Instance.Play(1005);
               // Returning here keeps this impact out of the impact list and skips the UI refresh
               // events at the end.
               return;
            }
            
            //冲锋技能
            if(_msg.ImpactId == 9994 || _msg.ImpactId == 9992 || _msg.ImpactId == 9961 || _msg.ImpactId == 9961)
            {
                // The value passed is the moment the impact ends: a StartTime of 1000 with a
                // Duration of 300 gives 1300.
                CEventManager.Instance.FireEvent<long>(EEventType.ET_OnChongFengSkillCdMsg, _msg.StartTime + _msg.Duration);
                return;
            }

            // The impact id is compared with the Param of client config row 9. A match queues
            // function event 2, but only when it is not already in the current list, so it is not
            // queued twice. This path then goes on to update the list.
            if (_msg.ImpactId == DataInstance<Tab_ClientConfig>.Instance.GetDataById(9).Param)
            {
                if (!GameManager.gameManager.FuncEventManager.IsContainsCurList(2))
                    GameManager.gameManager.FuncEventManager.AddCacheEventQueue(2);
            }

            List<ClientImpactInfo> _clientImpactInfoList = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;

            bool  _isNew = false;
            // This is a linear search by ImpactId. On a hit the entry's fields are overwritten in
            // place, _isNew is set to true and the loop stops, so the append below is skipped.
            for (int i = 0; i < _clientImpactInfoList.Count; i++ )
            {
                if(_clientImpactInfoList[i].ImpactId == _msg.ImpactId)
                {
                    _clientImpactInfoList[i].ImpactLogicId = _msg.LogicId;
                    _clientImpactInfoList[i].StartTime = _msg.StartTime;
                    _clientImpactInfoList[i].Duration = _msg.Duration;
                    _clientImpactInfoList[i].OverLayCount = _msg.OverLayCount;
                    _clientImpactInfoList[i].Attrs = _msg.Attrs;
                    _isNew = true;
                    break; ;
                }
            }

            if(!_isNew)
            {
                // This runs only when no entry had this ImpactId, so each handled message adds at
                // most one entry.
                ClientImpactInfo _newImpactInfo = new ClientImpactInfo(_msg.ImpactId, _msg.LogicId, _msg.StartTime, _msg.Duration,
                                                                    _msg.OverLayCount, _msg.Attrs);
                _clientImpactInfoList.Add(_newImpactInfo);
            }

            CEventManager.Instance.FireEvent(EEventType.ET_UpdateBuffInfoPanelState);
            CEventManager.Instance.FireEvent(EEventType.ET_RefreshBuffDescState);
            CEventManager.Instance.FireEvent(EEventType.ET_OnHandleSomeUiState);
        }
    }
}
