/*
 * Shows a message tip for Ret_Type 3, 2 or 1 of a GC_UpdateMarryBinKeInfo, each with its own tip
 * id, and returns after the first match. Other types show nothing, and no player data changes.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_UpdateMarryBinKeInfoHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryBinKeInfo ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryBinKeInfo;
        if (ret == null)
            return;
        if (ret.Ret_Type == 3)
        {
            MessageTipManager.ShowTips(34575);
            return;
        }
        if (ret.Ret_Type == 2)
        {
            MessageTipManager.ShowTips(3200);
            return;
        }
        if (ret.Ret_Type == 1)
        {
            MessageTipManager.ShowTips(34514);
            return;
        }
    }
}
