/*
 * Maps the Ret_Type of a GC_ApplyJoinHunLi_Ret to a message tip: types 2 and 5 share one tip, 3
 * and 4 each have their own, and a null message or any other type shows nothing.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_ApplyJoinHunLi_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ApplyJoinHunLi_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ApplyJoinHunLi_Ret;
        if (ret == null)
            return;
        switch (ret.Ret_Type)
        {
            case 2:
                MessageTipManager.ShowTips(34530);
                break;
            case 3:
                MessageTipManager.ShowTips(34529);
                break;
            case 4:
                MessageTipManager.ShowTips(34514);
                break;
            case 5:
                MessageTipManager.ShowTips(34530);
                break;

        }
    }
}
