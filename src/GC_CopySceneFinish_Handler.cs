/*
 * Announces that a copy scene has finished by firing CopySceneFinish. The message contents are not
 * read, only its type.
 */
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

//副本完成
public class GC_CopySceneFinish_Handler  {
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_CopySceneFinish finish = msg as GC_SearchFriend_Ret.GC_CopySceneFinish;
        if (finish == null)
            return;
        CEventManager.Instance.FireEvent(EEventType.CopySceneFinish);
    }
}
