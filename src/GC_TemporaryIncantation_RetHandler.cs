/*
 * Forwards only the result code of a temporary incantation reply as an event, and returns early
 * when the message is not that type.
 */
using Lidgren.Network;
using Shark;

public class GC_TemporaryIncantation_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TemporaryIncantation_Ret gC_TemporaryIncantation_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TemporaryIncantation_Ret;
        if (gC_TemporaryIncantation_Ret == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_TemporaryIncantation_Ret, gC_TemporaryIncantation_Ret.Result);
    }
}
