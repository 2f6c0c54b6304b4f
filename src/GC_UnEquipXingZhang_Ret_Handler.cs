/*
 * Applies an unequip result for the guid, rechecks the red point, refreshes XingZhang views,
 * raises the info event for that guid and closes UIs 459 and 460.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 卸下星阵刻印
/// </summary>
class GC_UnEquipXingZhang_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipXingZhang_Ret)) { return; }

        var info = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipXingZhang_Ret;
        // Data changes first so the events that follow read the unequipped state.
        GameManager.gameManager.PlayerDataPool.XingZhangData.DisCharge(info.Guid);
        GameManager.gameManager.UpAndRedPointManager.CheckXingZhangRedPoint();
        CEventManager.Instance.FireEvent(EEventType.OnRefreshXingZhangData);
        CEventManager.Instance.FireEvent(EEventType.OnViewXingZhangInfo, info.Guid);

        UIManager.CloseUI(459);
        UIManager.CloseUI(460);
    }
}
