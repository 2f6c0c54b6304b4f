/*
 * Queues a job-change copy-scene end message on CopySceneEndData. This handler fires no event, so
 * any later handling comes from whatever consumes that queue.
 */
using Lidgren.Network;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_ChangeJobCopyEndHandler  {
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_ChangeJobCopyEnd resp = msg as GC_SearchFriend_Ret.GC_ChangeJobCopyEnd;

        if (null == resp)
            return;

        // The whole message object is pushed, not a copy of selected fields.
        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(resp);
    }    
}
