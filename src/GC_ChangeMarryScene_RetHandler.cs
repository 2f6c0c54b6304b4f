/*
 * Shows one of two message tips for a GC_ChangeMarryScene_Ret, picked by Ret_Type 1 or 2; any
 * other Ret_Type, or a message of another type, is ignored.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_ChangeMarryScene_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeMarryScene_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeMarryScene_Ret;
        if (ret == null)
            return;
        if (ret.Ret_Type == 1)
        {
            MessageTipManager.ShowTips(34531);
            return;
        }
        else if (ret.Ret_Type == 2)
        {
            MessageTipManager.ShowTips(34565);
            return;
        }
      
    }
}
