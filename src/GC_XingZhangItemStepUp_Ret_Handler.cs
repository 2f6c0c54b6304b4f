/*
 * Refreshes the stepped-up item from the message, rechecks the red point and fires the refresh and
 * info events.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 星阵刻印升阶成功
/// </summary>
class GC_XingZhangItemStepUp_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangItemStepUp_Ret)) { return; }

        var info = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangItemStepUp_Ret;
        GameManager.gameManager.PlayerDataPool.XingZhangData.RefreshXingZhangItem(info.Item);
        GameManager.gameManager.UpAndRedPointManager.CheckXingZhangRedPoint();
        CEventManager.Instance.FireEvent(EEventType.OnRefreshXingZhangData);
        // Passes the item object itself, where equip and unequip pass a guid.
        CEventManager.Instance.FireEvent(EEventType.OnViewXingZhangInfo, info.Item);
    }
}
