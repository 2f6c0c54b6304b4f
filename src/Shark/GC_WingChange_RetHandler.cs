/*
 * Passes a wing change reply whole to the wing data's WingChange, then re-runs the wing red-point
 * check so it sees the changed state.
 */
using UnityEngine;
using Games.Events;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using Games.Item;
using Games;
//==========================================
//用途:翅膀更换返回处理
//==========================================
namespace Shark
{
    class GC_WingChange_RetHandler
    {
        public static void Execute(object msg, Lidgren.Network.NetConnection conn)
        {
            var rsp = msg as GC_DispatchEventList.GC_WingChange_Ret;
            if(rsp==null)
                return;

            GameManager.gameManager.PlayerDataPool.WingData.WingChange(rsp);

            //检查更新 翅膀化形的红点
            GameManager.gameManager.UpAndRedPointManager.CheckWing();
        }
    }
}
