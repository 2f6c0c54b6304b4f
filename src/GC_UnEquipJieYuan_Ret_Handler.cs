/*
 * Refreshes the unequipped state of the JieYuan with the given guid, fires JieYuanRefresh for that
 * guid, rechecks the red point and closes UIs 409 and 410, following the equip handler step for
 * step.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

internal class GC_UnEquipJieYuan_Ret_Handler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipJieYuan_Ret re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipJieYuan_Ret;
        if (re == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.JieYuanData.RefreshUnEquip(re.Guid);
        CEventManager.Instance.FireEvent<long>(EEventType.JieYuanRefresh, re.Guid);
        GameManager.gameManager.UpAndRedPointManager.CheckJieYuanRedPoint();
        UIManager.CloseUI(409);
        UIManager.CloseUI(410);
    }
}
