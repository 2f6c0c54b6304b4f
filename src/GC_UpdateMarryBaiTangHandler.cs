/*
 * Forwards the bool Value of a GC_UpdateMarryBaiTang as the MSG_UpdateMarrySceneBaiTang event;
 * what happens next is up to its listeners.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_UpdateMarryBaiTangHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryBaiTang ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryBaiTang;
        if (ret == null)
            return;
        CEventManager.Instance.FireEvent<bool>(EEventType.MSG_UpdateMarrySceneBaiTang, ret.Value);
    }
}
