/*
 * Stores the remaining flower and bomb counts from a MoBai cooldown reply and fires the matching
 * cooldown refresh events. The int Type is cast to EKingMoBaiType to choose which counts are
 * taken.
 */
using System;
using UnityEngine; 
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_MoBaiSkillCD_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoBaiSkillCD_Ret moBaiCountMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoBaiSkillCD_Ret;
            if (moBaiCountMsg == null) return;
            switch ((EKingMoBaiType)moBaiCountMsg.Type)
            {
                // A Flower reply updates only FlowerCount, leaves BombCount as it was, and shows a
                // tip. Bomb is the mirror case.
                case EKingMoBaiType.Flower:
                    GameManager.gameManager.PlayerDataPool.FlowerCount = moBaiCountMsg.FlowerCount;
                    CEventManager.Instance.FireEvent(EEventType.ET_Fresh_FlowCD); //膜拜花冷却时间
                    MessageTipManager.ShowTips(1669070);
                    break;
                case EKingMoBaiType.Bomb:
                    GameManager.gameManager.PlayerDataPool.BombCount = moBaiCountMsg.BombCount;
                    CEventManager.Instance.FireEvent(EEventType.ET_Fresh_BombCD);  //鄙视弹冷却时间
                    MessageTipManager.ShowTips(1669070);
                    break;
                // All copies both counts and fires both refresh events, but shows no tip. Any
                // other type value changes nothing.
                case EKingMoBaiType.All:
                    GameManager.gameManager.PlayerDataPool.FlowerCount = moBaiCountMsg.FlowerCount;
                    GameManager.gameManager.PlayerDataPool.BombCount = moBaiCountMsg.BombCount;
                    CEventManager.Instance.FireEvent(EEventType.ET_Fresh_FlowCD);
                    CEventManager.Instance.FireEvent(EEventType.ET_Fresh_BombCD);
                    break;
            }    
        }
    }
}
