/*
 * Forwards the temporary incantation record reply as an event carrying the result code and the
 * guild member list from the message, and returns early for any other message type. Nothing is
 * stored here.
 */
using Lidgren.Network;
using Shark;

public class GC_OpenTemporaryIncantationrecord_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTemporaryIncantationrecord_Ret gC_OpenTemporaryIncantationrecord_Ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTemporaryIncantationrecord_Ret;
        if (gC_OpenTemporaryIncantationrecord_Ret == null)
        {
            return;
        }
        CEventManager.Instance.FireEvent<int, System.Collections.Generic.List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>>(EEventType.ON_GC_OpenTemporaryIncantationrecord_Ret, gC_OpenTemporaryIncantationrecord_Ret.Result, gC_OpenTemporaryIncantationrecord_Ret.GuildMemberList);
    }
}
