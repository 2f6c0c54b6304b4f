/*
 * Copies the story-scene Id and the copy-pass value into PlayerDataPool. Each is copied only when
 * the message marks it present, so absent fields keep their earlier values.
 */
using UnityEngine;
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_SyncStorySceneData_Handler  {
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_SyncStorySceneData vMsg = msg as GC_SearchFriend_Ret.GC_SyncStorySceneData;
        if (vMsg == null)
            return;
        if (vMsg.CurStorySceneIdSpecified)
            GameManager.gameManager.PlayerDataPool.CurStorySceneId = vMsg.CurStorySceneId;
        if (vMsg.CopyScenedPassSpecified)
            GameManager.gameManager.PlayerDataPool.CopyScenePass = vMsg.CopyScenedPass;
    }
}
