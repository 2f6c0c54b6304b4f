/*
 * Replaces the player's own HunLi state from a GC_InitMyHunLiId. It stores the id and max people
 * count, refills the BinKe and apply lists, then fires four events so the YuYue list, panel and
 * related buttons redraw from the new data.
 */
using Shark;
using Games.GlobeDefine;
using System.Collections.Generic;
using Lidgren.Network;
public class GC_InitMyHunLiIdHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_InitMyHunLiId ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_InitMyHunLiId;
        if (ret == null)
            return;
        GameManager.gameManager.PlayerDataPool.MyHunLiId = ret.HunLiId;
        GameManager.gameManager.PlayerDataPool.HunLiPeopleMaxNum = ret.MaxNum;
        // Both lists are cleared before AddRange, so the server's lists replace the local ones
        // instead of being appended, and an empty server list leaves them empty.
        GameManager.gameManager.PlayerDataPool.MarryApplyList.Clear();
        GameManager.gameManager.PlayerDataPool.MarryBinKeList.Clear();
        GameManager.gameManager.PlayerDataPool.MarryBinKeList.AddRange(ret.BinKeList);
        GameManager.gameManager.PlayerDataPool.MarryApplyList.AddRange(ret.ApplyList);
        CEventManager.Instance.FireEvent(EEventType.MSG_UpdateYuYueList);
        CEventManager.Instance.FireEvent(EEventType.MSG_UpdateYuYuePanel);
        CEventManager.Instance.FireEvent(EEventType.MSG_YouYaoQingKeRen);
        CEventManager.Instance.FireEvent(EEventType.MSG_SetWaterMelonBtnIcon);
    }
}
