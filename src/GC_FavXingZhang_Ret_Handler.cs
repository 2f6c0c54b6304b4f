/*
 * Marks the guid as shown in the showcase, fires the general and season-specific showcase refresh
 * events, and closes UIs 459, 460 and 467.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 收藏成功
/// </summary>
class GC_FavXingZhang_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_FavXingZhang_Ret)) { return; }

        var info = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_FavXingZhang_Ret;
        // Unlike equip and unequip, no red point check runs here.
        GameManager.gameManager.PlayerDataPool.XingZhangData.EquipInShowcaseRefrash(info.Guid);
        CEventManager.Instance.FireEvent(EEventType.OnRefreshXingZhangData);
        CEventManager.Instance.FireEvent(EEventType.OnRefreshXingZhangShowcaseData, info.SeasonId);

        UIManager.CloseUI(459);
        UIManager.CloseUI(460);
        UIManager.CloseUI(467);
    }
}
