/*
 * Passes the requester's name and marry type from a GC_RequestMarry_Ask to the marry manager's
 * RequestMarryConfirm.
 */
using Shark;
using Lidgren.Network;
using Games.GlobeDefine;
public class GC_RequestMarryHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestMarry_Ask ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestMarry_Ask;
        if (ret == null)
            return;
        GameManager.gameManager.MarryManager.RequestMarryConfirm(ret.RequestUserName, ret.RequestMarryType);
    }
}
