/*
 * Reacts to a successful level-copy CD clear by firing two notifications. The copy-scene views and
 * the CD display then refresh, and no local data is changed here.
 */
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

//清除等级副本CD
public class GC_ClearCopySceneCD_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_ClearCopySceneCD_Ret clear = msg as GC_SearchFriend_Ret.GC_ClearCopySceneCD_Ret;
        if (clear == null) return;

        CEventManager.Instance.FireEvent(EEventType.CopyScene_ClearCopyCD_Notify);
        CEventManager.Instance.FireEvent(EEventType.Mateyr_UpdataCopySceneCD_Notify);
    }
}
