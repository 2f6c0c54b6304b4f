/*
 * Clears the stored partner on a GC_DivorceSuccess by setting the name to empty and the guid to
 * -1, then redraws the main player's name board if the main player exists.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_DivorceSuccessHandlere
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_DivorceSuccess ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_DivorceSuccess;
        if (ret == null)
            return;
        GameManager.gameManager.PlayerDataPool.PartnerName = "";
        GameManager.gameManager.PlayerDataPool.PartnerGuid = -1;
        Games.LogicObj.Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
            return;
        player.ShowNameBoard();
    }
}
