/*
 * Plays the flower or bomb effect between a player object and a king object when the server
 * reports a MoBai action. The reply's int Type is cast to EKingMoBaiType to choose the case.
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
    public class GC_KingMoBai_Ret_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.GC_KingMoBai_Ret kingMoBaiRetMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_KingMoBai_Ret;
            if (kingMoBaiRetMsg == null) return;
            //通知播放了膜拜
            switch ((EKingMoBaiType)kingMoBaiRetMsg.Type)
            {
                // Flower and Bomb make the same call and differ only in the type passed. All, and
                // any value without a case, does nothing.
                case EKingMoBaiType.Flower:
                    GameManager.gameManager.KingMoBaiEffect(kingMoBaiRetMsg.TargetPlayerObjId, kingMoBaiRetMsg.TargetKingObjId, EKingMoBaiType.Flower);
                    break;
                case EKingMoBaiType.Bomb:
                    GameManager.gameManager.KingMoBaiEffect(kingMoBaiRetMsg.TargetPlayerObjId, kingMoBaiRetMsg.TargetKingObjId, EKingMoBaiType.Bomb);
                    break;
                case EKingMoBaiType.All:
                    break;
            }
        }
    }
}
