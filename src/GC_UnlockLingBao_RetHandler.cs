/*
 * Adds the unlocked LingBao unit to LingBaoData, fires OnLingBaoUnlock with its Id and then
 * OnLingBaoItemChange, and rechecks the LingBao red point; the data is stored first so listeners
 * find the new unit.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;


internal class GC_UnlockLingBao_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_UnlockLingBao_Ret vMsg = msg as GC_SearchFriend_Ret.GC_UnlockLingBao_Ret;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.LingBaoData.UnLockLingBaoUnit(vMsg.UnlockUnit);
        CEventManager.Instance.FireEvent<int>(EEventType.OnLingBaoUnlock, vMsg.UnlockUnit.Id);
        CEventManager.Instance.FireEvent(EEventType.OnLingBaoItemChange);
        GameManager.gameManager.UpAndRedPointManager.CheckLingBaoRedPoint();
    }
}
