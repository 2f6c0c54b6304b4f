/*
 * Handles the blood decompose reply by writing the returned level and experience into the player's
 * BloodData, then firing two refresh events. If the message is of another type, or the pool has no
 * BloodData yet, nothing changes and no event fires.
 */
using UnityEngine;
using Lidgren.Network;
using Games.LogicObj;
using Games;

using Games.GlobeDefine;

using Games.Blood;

using Shark;


public class GC_BloodDecompose_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BloodDecompose_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BloodDecompose_Ret;
        if (vMsg == null)
            return;
        BloodData pBloodData = GameManager.gameManager.PlayerDataPool.BloodData;
        if (pBloodData == null)
            return;
        pBloodData.SetBloodLevelAndExp(vMsg.Level, vMsg.Exp);
        CEventManager.Instance.FireEvent(EEventType.updateBloodLevelUI);
        CEventManager.Instance.FireEvent(EEventType.onSyncBloodLevel);
    }
}
