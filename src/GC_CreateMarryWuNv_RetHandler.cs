/*
 * Reacts to a GC_CreateMarryWuNv_Ret by Ret_Type: 1 and 3 show different message tips, and 2 opens
 * UI 281, the same UI other wedding replies open; other values do nothing.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_CreateMarryWuNv_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CreateMarryWuNv_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CreateMarryWuNv_Ret;
        if (ret == null)
            return;
        switch (ret.Ret_Type)
        {
            case 1:
                MessageTipManager.ShowTips(34570);
                break;
            case 2:
                UIManager.ShowUI(281);
                break;
            case 3:
                MessageTipManager.ShowTips(34571);
                break;
        }

    }
}
