/*
 * Passes the title-change reply unchanged to HonorData.ChangeTitle. No result is checked here, and
 * no event fires from this handler.
 */
using Shark;


public class GC_RetChangeTitle_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetChangeTitle gC_RetChangeTitle;
        if ((gC_RetChangeTitle = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetChangeTitle)) == null)
            return;

        GameManager.gameManager.PlayerDataPool.HonorData.ChangeTitle(gC_RetChangeTitle);
    }
}
