/*
 * Removes the guid from the showcase, fires the showcase refresh for the message's season and
 * closes UIs 459 and 460.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 取消收藏成功
/// </summary>
class GC_UnFavXingZhang_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnFavXingZhang_Ret)) { return; }

        var info = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnFavXingZhang_Ret;
        GameManager.gameManager.PlayerDataPool.XingZhangData.DisChargeInShowcase(info.Guid);
        // Only the showcase refresh fires; the general XingZhang refresh does not.
        CEventManager.Instance.FireEvent(EEventType.OnRefreshXingZhangShowcaseData, info.SeasonId);

        UIManager.CloseUI(459);
        UIManager.CloseUI(460);
    }
}
