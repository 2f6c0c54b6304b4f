/*
 * Removes the listed ShenShou items from the player's ShenShou data. It then fires
 * ShenShou_List_Update; unlike adding, it does not recheck red points.
 */
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class GC_DeleteShenShouItemHandler  {
    public static void Execute(object msg, NetConnection conn) {
        GC_SearchFriend_Ret.GC_DeleteShenShouItem vresponse = msg as GC_SearchFriend_Ret.GC_DeleteShenShouItem;
        if (vresponse == null)
            return;
        GameManager.gameManager.PlayerDataPool.ShenShouData.DeleteShenShouItem(vresponse.ItemList);
        CEventManager.Instance.FireEvent(EEventType.ShenShou_List_Update);
    }
}
