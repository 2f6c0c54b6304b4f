/*
 * Refreshes the equip state of the JieYuan with the given guid in player data, fires
 * JieYuanRefresh for that guid, rechecks the red point and closes UIs 409 and 410; the unequip
 * handler follows the same steps.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

internal class GC_EquipJieYuan_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipJieYuan_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipJieYuan_Ret;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JieYuanData.RefreshEquip(re.Guid);
        CEventManager.Instance.FireEvent<long>(EEventType.JieYuanRefresh, re.Guid);
        GameManager.gameManager.UpAndRedPointManager.CheckJieYuanRedPoint();
        UIManager.CloseUI(409);
        UIManager.CloseUI(410);
    }
}
