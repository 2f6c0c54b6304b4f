/*
 * Applies an equip result for the given guid, rechecks the red point, then refreshes XingZhang
 * views, raises the info event for that guid and closes UIs 459 and 460.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 装备成功
/// </summary>
class GC_EquipXingZhang_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipXingZhang_Ret)) { return; }

        var info = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipXingZhang_Ret;
        GameManager.gameManager.PlayerDataPool.XingZhangData.OnEquipRefresh(info.Guid);
        GameManager.gameManager.UpAndRedPointManager.CheckXingZhangRedPoint();
        CEventManager.Instance.FireEvent(EEventType.OnRefreshXingZhangData);
        // Passes the guid refreshed above as the event argument.
        CEventManager.Instance.FireEvent(EEventType.OnViewXingZhangInfo, info.Guid);

        UIManager.CloseUI(459);
        UIManager.CloseUI(460);
    }
}
