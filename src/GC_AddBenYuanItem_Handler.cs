/*
 * Applies a server message that adds BenYuan items. The data pool takes the whole message first,
 * and the red-point check then runs on the updated data. Each entry in EquipList then gets an item
 * tip and a chat notice with count 1.
 */
using Lidgren.Network;
using Games;
using Shark;

public class GC_AddBenYuanItem_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddBenYuanItem vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddBenYuanItem;
        if (vMsg == null)
            return;
        GameManager.gameManager.PlayerDataPool.BenYuanData.AddBenYuanItem(vMsg);
        GameManager.gameManager.UpAndRedPointManager.CheckBenYuanRedPoint();
        for (int i = 0; i < vMsg.EquipList.Count; i++)
        {
            int equipID = vMsg.EquipList[i].Id;
            MessageTipManager.ShowItemTips(equipID, 1);
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.GetEquip, equipID, 1);
        }
    }
}
