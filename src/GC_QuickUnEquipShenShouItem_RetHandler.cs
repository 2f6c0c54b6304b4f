/*
 * Applies a quick unequip of all ShenShou items for the given Id. It then fires the quick-unequip
 * update and re-evaluates the ShenShou and daily-activity red points.
 */
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 卸载神兽装备
/// </summary>
public class GC_QuickUnEquipShenShouItem_RetHandler {

    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_QuickUnEquipShenShouItem_Ret vResponse = msg as GC_SearchFriend_Ret.GC_QuickUnEquipShenShouItem_Ret;
        if (vResponse == null)
            return;
        // Only the Id is sent, and ShenShouData works out which items are removed.
        GameManager.gameManager.PlayerDataPool.ShenShouData.QuickUnEquipShenShouItem(vResponse.Id);
        CEventManager.Instance.FireEvent(EEventType.ShenShou_Quickly_UnEquip_Update);
        GameManager.gameManager.UpAndRedPointManager.CheckShenShou();
        CEventManager.Instance.FireEvent(EEventType.Event_DayActivityData_Change);
    }
}
