/*
 * Forwards a GC_OpenCSItemBox_Ret reply unchanged to listeners of ET_RefreshOpenCSBoxResult,
 * keeping no state of its own and ignoring other message types.
 */
using DataCenter;
using Shark;

public class GC_OpenCSItemBox_RetHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenCSItemBox_Ret domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenCSItemBox_Ret;
        if (domainMsg == null)
        {
            return;
        }

        CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenCSItemBox_Ret>(EEventType.ET_RefreshOpenCSBoxResult, domainMsg);
    }
}
