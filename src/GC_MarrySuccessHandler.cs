/*
 * Records a new partner on GC_MarrySuccess. Name, guid and MenPai come from the message, while
 * PartnerDate is the server time current on the client when the message is handled. It then opens
 * UI 391 and redraws the main player's name board if the main player exists.
 */
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_MarrySuccessHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_MarrySuccess ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MarrySuccess;
        if (ret == null)
            return;
        GameManager.gameManager.PlayerDataPool.PartnerName = ret.PartnerName;
        GameManager.gameManager.PlayerDataPool.PartnerGuid = ret.PartnerGuid;
        GameManager.gameManager.PlayerDataPool.PartnerDate = ServerTimeHelper.CurServerTime;
        GameManager.gameManager.PlayerDataPool.PartnerMenPai = ret.PartnerMenPai;
        UIManager.ShowUI(391);
        Games.LogicObj.Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
            return;
        player.ShowNameBoard();
    }
}
