/*
 * Passes the message's season data to the XingZhang data store; no event is fired and no UI is
 * closed.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 刷新赛季数据
/// </summary>
class GC_XingZhangRefreshSeasonData_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangRefreshSeasonData)) { return; }

        var info = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangRefreshSeasonData;
        GameManager.gameManager.PlayerDataPool.XingZhangData.RefreshSeasonData(info.SeasonData);
    }
}
