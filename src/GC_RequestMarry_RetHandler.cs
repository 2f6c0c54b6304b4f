/*
 * Only Ret_Type 17 of a GC_RequestMarry_Ret produces feedback, a single message tip; every other
 * result type is received and ignored.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_RequestMarry_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestMarry_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestMarry_Ret;
        if (ret == null)
            return;
        switch (ret.Ret_Type)
        {
            case 17:
                MessageTipManager.ShowTips(34509);
                break;
        }
    }
}
