/*
 * On a GC_BaiTang_Ask from the server, calls the marry manager's BaiTang only when the player's
 * PartnerGuid is positive; otherwise the message is ignored.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_BaiTang_AskHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BaiTang_Ask ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BaiTang_Ask;
        if (ret == null)
            return;
        if (GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
            GameManager.gameManager.MarryManager.BaiTang();
    }
}
