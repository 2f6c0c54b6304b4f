/*
 * Adds newly gained ShenShou items to the player's ShenShou data. It then refreshes the list and
 * red-point state, and finally shows one item tip and one chat acquisition notice per item.
 */
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// 添加神兽装备
/// </summary>
public class GC_AddShenShouItemHandler  {
    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_AddShenShouItem vResponse = msg as GC_SearchFriend_Ret.GC_AddShenShouItem;
        if (vResponse == null)
            return;
        // The data is updated before the events fire, so listeners read the new list.
        GameManager.gameManager.PlayerDataPool.ShenShouData.AddShenShouItem(vResponse.List);
        CEventManager.Instance.FireEvent(EEventType.ShenShou_List_Update);
        GameManager.gameManager.UpAndRedPointManager.CheckShenShou();
        CEventManager.Instance.FireEvent(EEventType.Event_DayActivityData_Change);
        // Each entry is announced with a quantity of 1, whatever the item. An empty list produces
        // no tips.
        for (int i = 0; i < vResponse.List.Count; i++) {
            int itemId = vResponse.List[i].Id;
            MessageTipManager.ShowItemTips(itemId, 1);
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.AcquireEquip, itemId, 1, null);
        }
    }
}
