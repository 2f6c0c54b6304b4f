/*
 * Queues a GC_LuanZhanEnd message in the player's copy-scene end data; other message types stop at
 * the null check.
 */
using DataCenter;
using Shark;

public class GC_LuanZhanEnd_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_LuanZhanEnd domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_LuanZhanEnd;
        if (domainMsg == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(domainMsg);
    }
}
