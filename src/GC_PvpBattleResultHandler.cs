/*
 * Queues a PvP battle result in the copy-scene end data through the same PushCopySceneEndMsg path
 * as the other scene-end handlers.
 */
using Shark;
using DataCenter;

internal class GC_PvpBattleResultHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_PvpBattleResult domainMsg = msg as GC_DispatchEventList.GC_PvpBattleResult;
        if (domainMsg == null)
        { 
            return;
        }

        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(domainMsg);
    }
}
