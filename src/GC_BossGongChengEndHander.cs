/*
 * Marks the activity as Boss and queues the end message.
 */
using Lidgren.Network;
using Shark;
using Games.GlobeDefine;

public class GC_BossGongChengEndHander
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengEnd info))
        {
            return;
        }
        // Set before the push so the type is already Boss when the message is queued.
        GameManager.gameManager.PlayerDataPool.QianFaMoKuData.ActivityType = GongChengActivityType.Boss;
        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(info);
    }
}
