/*
 * Fires MSG_UpdateMarrySceneChange with the Value of a GC_UpdateMarrySceneValue; this handler
 * stores nothing itself.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_UpdateMarrySceneValueHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarrySceneValue ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarrySceneValue;
        if (ret == null)
            return;
        CEventManager.Instance.FireEvent(EEventType.MSG_UpdateMarrySceneChange, ret.Value);
    }
}
