/*
 * Handles the equip-BenYuan reply. The GUID is applied through EquipRefresh before anything else,
 * so the red-point check and both view events see the equipped state; the second event carries the
 * same GUID. The bag and show panels are closed at the end.
 */
using System;
using Lidgren.Network;
using Games;
using Shark;

class GC_EquipBenYuan_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipBenYuan_Ret vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipBenYuan_Ret;
        if (null == vMsg)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.BenYuanData.EquipRefresh(vMsg.Guid);
        GameManager.gameManager.UpAndRedPointManager.CheckBenYuanRedPoint();
        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanView);
        CEventManager.Instance.FireEvent(EEventType.UpdateBenYuanEquipView, vMsg.Guid);
        UIManager.CloseUI(UIInfo.BenYuanFromBag, true);
        UIManager.CloseUI(UIInfo.BenYuanShowView, true);
    }
}
