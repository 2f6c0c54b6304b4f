/*
 * Handles the unequip-BenYuan reply in the same way as the equip reply. UnEquipRefresh applies the
 * GUID first, then red points are rechecked and UpdateBenYuanView and UpdateBenYuanUnLoadView
 * fire, the latter with that GUID. The bag and show panels close last.
 */
using System;
using Lidgren.Network;
using Shark;
using Games;

class GC_UnEquipBenYuan_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipBenYuan_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipBenYuan_Ret;
        if (null == vMsg)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.BenYuanData.UnEquipRefresh(vMsg.Guid);
        GameManager.gameManager.UpAndRedPointManager.CheckBenYuanRedPoint();
        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanView);
        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanUnLoadView, vMsg.Guid);
        UIManager.CloseUI(UIInfo.BenYuanFromBag, true);
        UIManager.CloseUI(UIInfo.BenYuanShowView, true);
    }
}
