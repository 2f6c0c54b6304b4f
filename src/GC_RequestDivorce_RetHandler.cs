/*
 * Shows the result of a GC_RequestDivorce_Ret. Type 1 shows a tip, clears the partner name, sets
 * the guid to -1 and redraws the main player's name board; types 2 and 3 only show tips.
 */
using Shark;
using Games.Item;
using Games.GlobeDefine;
using Lidgren.Network;
public class GC_RequestDivorce_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestDivorce_Ret ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestDivorce_Ret;
        if (ret == null)
            return;
        switch (ret.Ret_Type)
        {
            case 1:
                MessageTipManager.ShowTips(34525);
                GameManager.gameManager.PlayerDataPool.PartnerName = "";
                GameManager.gameManager.PlayerDataPool.PartnerGuid = -1;
                {
                    Games.LogicObj.Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
                    // A missing main player returns from Execute here; the partner fields are
                    // already cleared by then, so only the name board redraw is skipped.
                    if (player == null)
                        return;
                    player.ShowNameBoard();
                }
                break;
            case 2:
                MessageTipManager.ShowTips(34520);
                break;
            case 3:
                MessageTipManager.ShowTips(34523);
                break;
        }
    }
}
