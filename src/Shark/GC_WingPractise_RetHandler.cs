/*
 * Routes a wing practise reply into the wing data, then re-runs the wing red-point check on the
 * result.
 */
using UnityEngine;
using Games.Events;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using Games.Item;
using Games;
//==========================================
//用途:翅膀修炼返回处理
//==========================================
namespace Shark
{
    class GC_WingPractise_RetHandler
    {
        public static void Execute(object msg, Lidgren.Network.NetConnection conn)
        {
            var rsp = msg as GC_DispatchEventList.GC_WingPractise_Ret;
            if(rsp==null)
                return;
            // Type 3 hands the whole reply to Break. Any other type passes the type, the big and
            // small levels cast to their enums, exp and addedExp to Pratise.
            if (rsp.type == 3)
            {
                GameManager.gameManager.PlayerDataPool.WingData.Break(rsp);
            }
            else
            {
                GameManager.gameManager.PlayerDataPool.WingData.Pratise(rsp.type, (eWingBigLevel)rsp.wingBigLevel, (eWingSmallLevel)rsp.wingSmallLevel, rsp.exp,rsp.addedExp);
            }
            
            GameManager.gameManager.UpAndRedPointManager.CheckWing();
        }
    }
}
