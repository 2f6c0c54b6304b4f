/*
 * Shows the result of a GC_MyMarry_Ret by its Ret_Type: ten of the listed types each map to a
 * message tip, while type 13 opens UI 281 instead. Types 6 and 11, and any value outside 1 to 13,
 * have no case and show nothing.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_MyMarry_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_MyMarry_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MyMarry_Ret;
        if (ret == null)
            return;
        // Cases are listed out of numeric order; this has no effect, since each case ends with
        // break.
        switch (ret.Ret_Type)
        {
            case 2:
                MessageTipManager.ShowTips(34503);
                break;
            case 4:
                MessageTipManager.ShowTips(34532);
                break;
            case 5:
                MessageTipManager.ShowTips(34533);
                break;
            case 3:
                MessageTipManager.ShowTips(34534);
                break;
            case 10:
                MessageTipManager.ShowTips(34501);
                break;
            case 12:
                MessageTipManager.ShowTips(34511);
                break;
            case 13:
                UIManager.ShowUI(281);
                break;
            case 1:
                MessageTipManager.ShowTips(34510);
                break;
            case 8:
                MessageTipManager.ShowTips(34502);
                break;
            case 9:
                MessageTipManager.ShowTips(34537);
                break;
            case 7:
                MessageTipManager.ShowTips(34535);
                break;
        }
    }
}
