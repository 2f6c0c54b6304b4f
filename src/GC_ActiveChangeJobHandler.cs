/*
 * Handles the server's change-job progress message by storing the reported level and stage on the
 * player data pool, then firing UpdateChangeJobBgState so listeners can redraw from those stored
 * values.
 */
using UnityEngine;
using Games.LogicObj;
using Games.GlobeDefine;
using Games;
using Shark;
using Lidgren.Network;

public class GC_ActiveChangeJobHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActiveChangeJob vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActiveChangeJob;
        if (vMsg == null)
            return;

        GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel = vMsg.ProcessingLevel;
        GameManager.gameManager.PlayerDataPool.ProcessingChangeJobStage = vMsg.ProcessingStage;
        CEventManager.Instance.FireEvent(EEventType.UpdateChangeJobBgState);
    }
}
