/*
 * Writes the levelled LingBao unit into LingBaoData, fires OnLingBaoLevelUp with its Id and then
 * OnLingBaoItemChange, and rechecks only the LingBao red point, not the full red point data.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;


internal class GC_LingBaoLevelUp_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_LingBaoLevelUp_Ret vMsg = msg as GC_SearchFriend_Ret.GC_LingBaoLevelUp_Ret;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.LingBaoData.UpdateLingBaoUnit(vMsg.LevelUpUnit);
        CEventManager.Instance.FireEvent<int>(EEventType.OnLingBaoLevelUp, vMsg.LevelUpUnit.Id);
        CEventManager.Instance.FireEvent(EEventType.OnLingBaoItemChange);
        GameManager.gameManager.UpAndRedPointManager.CheckLingBaoRedPoint();
    }
}
