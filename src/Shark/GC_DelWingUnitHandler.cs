/*
 * Removes a wing unit by id from the local wing data when a delete message arrives, then re-runs
 * the wing red-point check.
 */
using UnityEngine;
using Games.Events;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using Games.Item;
using Games;


namespace Shark
{
    class GC_DelWingUnitHandler
    {
        public static void Execute(object msg, Lidgren.Network.NetConnection conn)
        {
            var rsp = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DelWingUnit;
            if(rsp==null)
                return;
            // The null check guards only the removal; the red-point check below runs either way.
            if(GameManager.gameManager.PlayerDataPool!=null)
            GameManager.gameManager.PlayerDataPool.WingData.DelWingUnit(rsp.WingId);

            GameManager.gameManager.UpAndRedPointManager.CheckWing();
        }
    }
}
