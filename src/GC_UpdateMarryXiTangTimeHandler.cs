/*
 * For each GC_UpdateMarryXiTangTime, fires MSG_UpdateMarrySceneXiTang with no argument and then
 * MSG_UpdateMarrySceneXiTangTime with the message's long Value, in that order.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_UpdateMarryXiTangTimeHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryXiTangTime ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryXiTangTime;
        if (ret == null)
            return;
        CEventManager.Instance.FireEvent(EEventType.MSG_UpdateMarrySceneXiTang);
        CEventManager.Instance.FireEvent<long>(EEventType.MSG_UpdateMarrySceneXiTangTime, ret.Value);
    }
}
