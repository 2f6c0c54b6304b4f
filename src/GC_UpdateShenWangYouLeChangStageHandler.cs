/*
 * Passes the message's TagId to ShenWangYouLeChangTeach for the guide flow marked at that call.
 * This handler stores nothing and ignores other message types.
 */
using Shark;


public class GC_UpdateShenWangYouLeChangStageHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateShenWangYouLeChangStage gC_UpdateShenWangYouLeChangStage;
        if ((gC_UpdateShenWangYouLeChangStage = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateShenWangYouLeChangStage)) == null)
            return;

        CEventManager.Instance.FireEvent(EEventType.ShenWangYouLeChangTeach, gC_UpdateShenWangYouLeChangStage.TagId); // 新手引导
    }
}
