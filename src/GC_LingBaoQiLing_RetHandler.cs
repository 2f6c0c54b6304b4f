/*
 * Follows the same flow as the level-up reply, but for QiLing. The returned unit overwrites its
 * entry in LingBaoData, OnLingBaoQilingLevelUp carries its Id, and the item change event and
 * LingBao red point check follow.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;


internal class GC_LingBaoQiLing_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_LingBaoQiLing_Ret vMsg = msg as GC_SearchFriend_Ret.GC_LingBaoQiLing_Ret;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.LingBaoData.UpdateLingBaoUnit(vMsg.QiLingUnit);
        CEventManager.Instance.FireEvent<int>(EEventType.OnLingBaoQilingLevelUp, vMsg.QiLingUnit.Id);
        CEventManager.Instance.FireEvent(EEventType.OnLingBaoItemChange);
        GameManager.gameManager.UpAndRedPointManager.CheckLingBaoRedPoint();
    }
}
