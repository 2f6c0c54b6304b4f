/*
 * Forwards the result code of a guild disband reply as an event, and returns early when the
 * message is not that type.
 */
using Lidgren.Network;
using Shark;


public class GC_DisbandGuild_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_DisbandGuild_Ret gC_DisbandGuild_Ret = msg as GC_DispatchEventList.GC_DisbandGuild_Ret;
        if (gC_DisbandGuild_Ret == null)
        {
            return;
        }

        CEventManager.Instance.FireEvent<int>(EEventType.ON_GC_DisbandGuild_Ret, gC_DisbandGuild_Ret.Result);
    }
}
