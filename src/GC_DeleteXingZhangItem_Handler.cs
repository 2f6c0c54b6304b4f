/*
 * Removes the XingZhang item with the message's guid, rechecks the red point, notifies listeners
 * and closes UIs 459 and 460.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 删除星阵物品
/// </summary>
class GC_DeleteXingZhangItem_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteXingZhangItem)) { return; }

        var info = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteXingZhangItem;
        GameManager.gameManager.PlayerDataPool.XingZhangData.DeleteXingZhangItem(info.ItemGuid);
        GameManager.gameManager.UpAndRedPointManager.CheckXingZhangRedPoint();
        // Fired after the data change so listeners read the state without the deleted item.
        CEventManager.Instance.FireEvent(EEventType.OnRefreshXingZhangData);

        UIManager.CloseUI(459);
        UIManager.CloseUI(460);
    }
}
