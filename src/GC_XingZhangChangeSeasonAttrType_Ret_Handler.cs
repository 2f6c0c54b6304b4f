/*
 * Hands the whole result message to the XingZhang data, then fires a suit change event carrying
 * the season id so listeners for that season update.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 更改星阵赛季属性类型结果
/// </summary>
class GC_XingZhangChangeSeasonAttrType_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        if (!(msg is Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangChangeSeasonAttrType_Ret)) { return; }

        var info = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangChangeSeasonAttrType_Ret;
        GameManager.gameManager.PlayerDataPool.XingZhangData.OnChangeSeasonAttr(info);
        CEventManager.Instance.FireEvent(EEventType.OnXingZhangSuitDataChange, info.SeasonId);
    }
}
