/*
 * Turns the Ret_Type of a GC_InviteGuest_Ret into a message tip for types 2, 3 and 4; type 4 uses
 * the same tip id as other wedding handlers, and any other value shows nothing.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_InviteGuest_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_InviteGuest_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_InviteGuest_Ret;
        if (ret == null)
            return;
        switch (ret.Ret_Type)
        {
            case 2:
                MessageTipManager.ShowTips(34515);
                break;
            case 3:
                MessageTipManager.ShowTips(34577);
                break;
            case 4:
                MessageTipManager.ShowTips(34514);
                break;

        }
    }
}
