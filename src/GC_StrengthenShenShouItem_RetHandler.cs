/*
 * Applies a ShenShou strengthen result by updating the strengthened item and removing the consumed
 * items in one call. It then fires the strengthen update with the item's Guid and rechecks red
 * points.
 */
using System;
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 强化神兽返回
/// </summary>
public class GC_StrengthenShenShouItem_RetHandler  {
    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_StrengthenShenShouItem_Ret vResponse = msg as GC_SearchFriend_Ret.GC_StrengthenShenShouItem_Ret;
        if (vResponse == null)
            return;
        GameManager.gameManager.PlayerDataPool.ShenShouData.StrengthenShenShouItem(vResponse.Item, vResponse.DeleteList);
        // Item is read without a null check, so the message must always carry it.
        CEventManager.Instance.FireEvent(EEventType.ShenShou_Strengthen_Update, vResponse.Item.Guid);
        GameManager.gameManager.UpAndRedPointManager.CheckShenShou();
        CEventManager.Instance.FireEvent(EEventType.Event_DayActivityData_Change);
    }
}
