/*
 * Applies an equip or unequip result for a ShenShou item, then refreshes the equip view and red
 * points. An unequip happens only when the message both marks IsUnEquip as present and sets it
 * true.
 */
using System;
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 穿戴装备返回
/// </summary>
public class GC_EquipShenShouItem_RetHandler  {
    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_EquipShenShouItem_Ret vResponse = msg as GC_SearchFriend_Ret.GC_EquipShenShouItem_Ret;
        if (vResponse == null)
            return;
        // If IsUnEquip is absent, the message counts as an equip even when the flag holds true.
        if (vResponse.IsUnEquipSpecified && vResponse.IsUnEquip) {
            GameManager.gameManager.PlayerDataPool.ShenShouData.UnEquipShenShouItem(vResponse.Guid, vResponse.Id);
        } else {
            GameManager.gameManager.PlayerDataPool.ShenShouData.EquipShenShouItem(vResponse.Guid, vResponse.Id);
        }
        // The event repeats the same combined test, so listeners receive the action that was
        // actually applied, along with the Guid.
        CEventManager.Instance.FireEvent(EEventType.ShenShou_Equip_Update, vResponse.Guid, vResponse.IsUnEquipSpecified && vResponse.IsUnEquip);
        GameManager.gameManager.UpAndRedPointManager.CheckShenShou();
        CEventManager.Instance.FireEvent(EEventType.Event_DayActivityData_Change);
    }
}
