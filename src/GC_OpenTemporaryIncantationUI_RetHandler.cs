/*
 * Forwards the reply to opening the temporary incantation UI as one event carrying the result code
 * and the list of incantation units, and returns early when the message is not that type. The list
 * is passed on exactly as received.
 */
using Lidgren.Network;
using Shark;

public class GC_OpenTemporaryIncantationUI_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTemporaryIncantationUI_Ret gC_OpenTemporaryIncantationUI_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTemporaryIncantationUI_Ret;
        if (gC_OpenTemporaryIncantationUI_Ret == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent<int, System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDOpenTemporaryIncantationUI>>(EEventType.ON_GC_OpenTemporaryIncantationUI_Ret, gC_OpenTemporaryIncantationUI_Ret.Result, gC_OpenTemporaryIncantationUI_Ret.TemporaryIncantationUnit);
    }
}
