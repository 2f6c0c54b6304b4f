/*
 * Broadcasts ClearEntityEvent with the EventType taken from the message, leaving subscribers to
 * decide what to clear. Messages of other types are ignored.
 */
using Shark;

public class GC_ClearEvent_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ClearEvent gC_ClearEvent;
        if ((gC_ClearEvent = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ClearEvent)) != null)
        {
            CEventManager.Instance.FireEvent(EEventType.ClearEntityEvent, gC_ClearEvent.EventType);
        }
    }
}
