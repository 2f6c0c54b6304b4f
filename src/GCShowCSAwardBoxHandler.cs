/*
 * Hands the incoming GC_ShowCSItemBox message to the player's copy-scene end data through
 * PushCopySceneEndMsg, with no other handling.
 */
using Shark;
using DataCenter;

public class GCShowCSAwardBoxHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowCSItemBox domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowCSItemBox;
        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(domainMsg);
    }
}
